/*
 * Abstract bindable base for one update item in a UI list: it holds display texts, an update type,
 * a details-expanded flag and a busy flag. It raises PropertyChanged only when a flag's value
 * actually changes. The constructor builds two DelegateCommands and wires them to abstract execute
 * and can-execute members that subclasses supply. Changing IsBusy also makes both commands
 * re-query whether they can execute, so subclasses can disable actions while busy.
 */
using System;
using System.ComponentModel;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Common.Updater;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal abstract class UpdateEntry : INotifyPropertyChanged
    {
        private bool _detailsShown = false;
        private bool _isBusy = false;
        /// <summary>
        /// Starts as an empty delegate, so raising it with no subscribers needs no null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        protected UpdateEntry( string title, string subtitle, string optionalDetails,
            string showDetailsTitle, string hideDetailsTitle, UpdateType type )
        {
            Title = title;
            Subtitle = subtitle;
            OptionalDetails = optionalDetails;
            ShowDetailsTitle = showDetailsTitle;
            HideDetailsTitle = hideDetailsTitle;
            Type = type;
            // Both commands are created once, here, and each delegates to a subclass override.
            IconButtonCommand = new DelegateCommand( IconButtonCommandExecute, IconButtonCommandCanExecute );
            LinkCommand = new DelegateCommand( LinkCommandExecute, LinkCommandCanExecute );
        }

        public string Title { get; protected set; }
        public string Subtitle { get; protected set; }
        public string ShowDetailsTitle { get; protected set; }
        public string HideDetailsTitle { get; protected set; }

        public string OptionalDetails { get; protected set; }

        /// <summary>
        /// Unlike the texts, Type has a public setter, and changing it raises no notification.
        /// </summary>
        public UpdateType Type { get; set; }

        public bool DetailsShown
        {
            get => _detailsShown;
            set
            {
                // Assigning the current value again does nothing, so no redundant notifications
                // are raised.
                if ( _detailsShown != value )
                {
                    _detailsShown = value;
                    this.Notify( PropertyChanged, nameof( DetailsShown ) );
                }
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if ( _isBusy != value )
                {
                    _isBusy = value;
                    this.Notify( PropertyChanged, nameof( IsBusy ) );
                    // Bound controls re-read CanExecute only when asked, so without these calls
                    // their enabled state would stay stale after the busy state changes.
                    IconButtonCommand.RaiseCanExecuteChanged();
                    LinkCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public DelegateCommand LinkCommand { get; protected set; }
        public DelegateCommand IconButtonCommand { get; protected set; }

        protected abstract void IconButtonCommandExecute();
        protected abstract void LinkCommandExecute();
        protected abstract bool IconButtonCommandCanExecute();
        protected abstract bool LinkCommandCanExecute();
    }
}
