/*
 * Shows the registered error entries as a list the user can browse, sort, copy, email, remove and
 * navigate from. The injected dispatched collection turns each ErrorEntry into an
 * ErrorEntryViewModel through the factory set in the constructor. Its default collection view
 * supplies the current item and the sort order, which starts with the highest sequence number
 * first. Each collection change makes a newly added entry current, raises NewItemAdded and
 * recomputes the navigation and emptiness flags. The per-entry commands first make the passed
 * entry current and then act on the view's current item, so they need a current item to exist when
 * they run.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Ixdalin.ST.SystemsDesigner.Common.UI.Behaviors;
using System.Windows.Controls;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Diagnostics;
using System.Web;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.ErrorHandling
{
    public class ErrorsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Placeholders are the configured address, the subject and the URL-encoded body, filled in
        /// by DoEmail.
        /// </summary>
        private const string MailtoFormat = @"mailto:{0}?subject={1}&body={2}";
        private IErrorProvider _errorProvider;
        private IErrorRegistry _errors;
        private ISerializer _serializer;
        private IEnvironmentDescriptionProvider _environment;
        private IConfigurationParameter<ErrorsConfiguration> _configuration;
        private bool _navigationPossible;
        private bool _isNotEmpty;
        private bool _isExpanded = true;
        private ViewModelDispatchedCollection<ErrorEntry, ErrorEntryViewModel> _errorsCollection;
        private readonly ILogger _logger;

        public AutoResetBoolean NewItemAdded { get; private set; } = new AutoResetBoolean();

        public ErrorsViewModel(IErrorProvider errorProvider, IErrorRegistry errors, ISerializer serializer, IEnvironmentDescriptionProvider environment, IConfigurationParameter<ErrorsConfiguration> config,
            ViewModelDispatchedCollection<ErrorEntry, ErrorEntryViewModel> errorsCollection, ILogger logger)
        {
            _errorProvider = errorProvider;
            _serializer = serializer;
            _environment = environment;
            _errors = errors;
            _configuration = config;
            _errorsCollection = errorsCollection;
            _logger = logger;

            // The default view is shared by every binding to the same collection, so the sort and
            // current item set through it are what bound lists show.
            CollectionView = CollectionViewSource.GetDefaultView(_errorsCollection);

            // The path is relative to ErrorEntryViewModel, so this sorts on the wrapped entry's
            // SequenceNumber, newest first.
            CollectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription("ErrorEntry.SequenceNumber", ListSortDirection.Descending));

            _errorsCollection.CollectionChanged += ErrorsCollectionCollectionChanged;
            // Each flag is derived from the entry type. An Exception or FatalException entry is
            // not removable, an Info or FatalException entry is copyable, and Navigatable also
            // requires a context with a navigate action.
            _errorsCollection.SetFactory(s => new ErrorEntryViewModel
            {
                ErrorEntry = s,
                Parent = this,
                Removable = !s.Type.HasFlag(ErrorTypes.Exception) && !s.Type.HasFlag(ErrorTypes.FatalException),
                Navigatable = s.Type.HasFlag(ErrorTypes.Navigatable) && s.Context != null && s.Context.NavigateAction != null,
                Copyable = s.Type.HasFlag(ErrorTypes.Info) || s.Type.HasFlag(ErrorTypes.FatalException),
            });

            Next = new DelegateCommand(DoNext);
            Prev = new DelegateCommand(DoPrev);
            Remove = new DelegateCommand<ErrorEntryViewModel>(DoRemove);
            Navigate = new DelegateCommand<ErrorEntryViewModel>(DoNavigate);
            Copy = new DelegateCommand<ErrorEntryViewModel>(DoCopy);
            Email = new DelegateCommand<ErrorEntryViewModel>(DoEmail);
            // Read once here, so a Mailto address configured later does not show the email
            // command.
            EmailVisible = !string.IsNullOrEmpty(_configuration.Value.Mailto);
            SortCommand = new DelegateCommand<GridViewColumnHeader>(Sort);
            // Each of these is enabled only while that exact direction is not already the active
            // sort for the header's column.
            SortAscendingCommand = new DelegateCommand<GridViewColumnHeader>(header => Sort(ListSortDirection.Ascending, header), header => CanSort(ListSortDirection.Ascending, header));
            SortDescendingCommand = new DelegateCommand<GridViewColumnHeader>(header => Sort(ListSortDirection.Descending, header), header => CanSort(ListSortDirection.Descending, header));
            // Any non-null error type expands the view; a null parameter collapses it.
            ExpandCommand = new DelegateCommand<ErrorTypes?>(type => IsExpanded = type != null);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ICollectionView CollectionView { get; private set; }
        public bool NavigationPossible 
        {
            get 
            {
                return _navigationPossible;
            }
            set
            {
                _navigationPossible = value;
                this.Notify(PropertyChanged, "NavigationPossible");
            }
        }

        public bool IsNotEmpty
        {
            get
            {
                return _isNotEmpty;
            }
            set
            {
                _isNotEmpty = value;
                this.Notify(PropertyChanged, "IsNotEmpty");
                this.Notify(PropertyChanged, "IsVisible");
            }
        }

        public bool IsVisible
        {
            get
            {
                // The registry's pause state is read on every get, but change notification for
                // IsVisible is raised only from the IsNotEmpty setter.
                return _isNotEmpty && !_errors.IsPaused;
            }
        }

        public DelegateCommand<ErrorTypes?> ExpandCommand { get; private set; }

        public DelegateCommand Next { get; private set; }

        public DelegateCommand Prev { get; private set; }

        public DelegateCommand<ErrorEntryViewModel> Remove { get; private set; }

        public DelegateCommand<ErrorEntryViewModel> Navigate { get; private set; }

        public DelegateCommand<ErrorEntryViewModel> Copy { get; private set; }

        public DelegateCommand<ErrorEntryViewModel> Email { get; private set; }

        public DelegateCommand<GridViewColumnHeader> SortCommand { get => _sortCommands.Sort; private set => _sortCommands.Sort = value; }

        public DelegateCommand<GridViewColumnHeader> SortAscendingCommand { get => _sortCommands.Ascending; private set => _sortCommands.Ascending = value; }

        public DelegateCommand<GridViewColumnHeader> SortDescendingCommand { get => _sortCommands.Descending; private set => _sortCommands.Descending = value; }

        public ErrorEntryViewModel CurrentError
        {
            get
            {
                return GetCurrent();
            }
            set
            {
                CollectionView.MoveCurrentTo(value);
                this.Notify(PropertyChanged, "CurrentError");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                this.Notify(PropertyChanged, "IsExpanded");
            }
        }

        public bool EmailVisible { get; private set; }

        private void ErrorsCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Only the first item of a multi-item add becomes current.
                CurrentError = e.NewItems.OfType<ErrorEntryViewModel>().FirstOrDefault();
                NewItemAdded.Raise();
            }

            // Counts the source collection rather than the view, and runs for every kind of
            // change, including removals and resets. For example, 2 entries give
            // NavigationPossible true; 1 entry gives false with IsNotEmpty true; 0 entries make
            // both false.
            var count = CollectionView.SourceCollection.OfType<ErrorEntryViewModel>().Count();
            NavigationPossible = count > 1u;
            IsNotEmpty = count > 0;
        }

        private void DoCopy(ErrorEntryViewModel entry)
        {
            // SelectEntry ignores null, so a null parameter copies whatever entry is already
            // current.
            SelectEntry(entry);
            Clipboard.SetText(GetErrorText());
        }

        private void DoEmail(ErrorEntryViewModel entry)
        {
            SelectEntry(entry);
            // URL encoding keeps characters such as '&' and '?' in the error text from breaking
            // the mailto query.
            string body = HttpUtility.UrlEncode(GetErrorText()).Replace("+", " "); // Whitespaced are not escaped properly in "mailto" scheme
            string subject = TextResources.Resources.ErrorReport;
            string mailtoPath = string.Format(MailtoFormat, _configuration.Value.Mailto, subject, body);

            try
            {
                // If the shell has no handler for the URI, the Win32Exception is logged through
                // the registry. Any other exception type is not caught here.
                Process.Start(new ProcessStartInfo(mailtoPath)
                {
                    UseShellExecute = true // Sets default browser/mail in cmd
                });
            }
            catch (Win32Exception w32ex)
            {
                _errors.Log.Error(w32ex, w32ex.Message);
            }
        }

        private string GetErrorText()
        {
            var erroEntry = GetCurrent().ErrorEntry;
            // The serialized payload is placed on its own line, and only when a payload exists.
            string payload = erroEntry.Payload == null ? "" : Environment.NewLine + _serializer.Serialize<object>(erroEntry.Payload, true);
            string envdesc = string.Join(Environment.NewLine, _environment.RetrieveValues().Select(s => s.Value));

            // Resulting layout: "date message", optional payload, then the type, the environment
            // values one per line, and finally the method name in brackets.
            var errortextwithoutstacktrace = erroEntry.DateTime + " " + erroEntry.Message + payload + Environment.NewLine + erroEntry.Type + Environment.NewLine + envdesc + Environment.NewLine;
            var errortext = errortextwithoutstacktrace + "[" + erroEntry.MethodName + "]";

            return errortext;
        }

        private ErrorEntryViewModel GetCurrent()
        {
            return (ErrorEntryViewModel)CollectionView.CurrentItem;
        }

        private void SelectEntry(ErrorEntryViewModel entry)
        {
            if (entry == null)
            {
                return;
            }

            CurrentError = entry;
        }
        
        private void DoRemove(ErrorEntryViewModel entry)
        {
            // Lazy defers building the message text until the logger asks for it.
            var payload = new Lazy<string>(() => $"Remove Error '{entry.ErrorEntry.SequenceNumber}' - '{entry.ErrorEntry.Message}'");
            _logger.UserAction(payload);

            SelectEntry(entry);

            var currentEntry = GetCurrent().ErrorEntry;
            // Message and Toast entries are hidden, while all other types are unregistered; both
            // calls are keyed by the entry's SourceId.
            if (currentEntry.Type.HasFlag(ErrorTypes.Message) || 
                          currentEntry.Type.HasFlag(ErrorTypes.Toast))
            {
                _errors.Hide(currentEntry.SourceId);
            }
            else
            {
                _errors.Unregister(currentEntry.SourceId);
            }
        }

        private void DoNavigate(ErrorEntryViewModel entry)
        {
            var payload = new Lazy<string>(() => $"Navigate Error '{entry.ErrorEntry.SequenceNumber}' - '{entry.ErrorEntry.Message}'");
            _logger.UserAction(payload);

            SelectEntry(entry);

            GetCurrent().ErrorEntry.Context?.NavigateAction?.Invoke();
        }

        private void DoPrev()
        {
            // Wraps around. Moving back from the first item fails, and the view then jumps to the
            // last item.
            if (!CollectionView.MoveCurrentToPrevious())
            {
                CollectionView.MoveCurrentToLast();
            }

            // The view was moved directly rather than through the CurrentError setter, so the
            // change must be announced here.
            this.Notify(PropertyChanged, "CurrentError");
        }

        private void DoNext()
        {
            if (!CollectionView.MoveCurrentToNext())
            {
                // Moving forward past the last item fails, and the view wraps to the first.
                CollectionView.MoveCurrentToFirst();
            }

            this.Notify(PropertyChanged, "CurrentError");
        }

        private void Sort(GridViewColumnHeader header)
        {
            var sortingMemberPath = GetColumnSortingMember(header);
            // Toggles the direction. If ascending on this column is already active, CanSort
            // returns false and descending is chosen; otherwise the column sorts ascending.
            var ascending = CanSort(ListSortDirection.Ascending, sortingMemberPath);

            Sort(ascending ? ListSortDirection.Ascending : ListSortDirection.Descending, sortingMemberPath);
        }

        private void Sort(ListSortDirection direction, GridViewColumnHeader header)
        {
            var sortingMemberPath = GetColumnSortingMember(header);

            Sort(direction, sortingMemberPath);
        }

        private void Sort(ListSortDirection direction, string sortingMemberPath)
        {
            // Only one sort key is kept, so a column sort replaces the initial sequence-number
            // sort.
            CollectionView.SortDescriptions.Clear();
            CollectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription(sortingMemberPath, direction));

            // Re-evaluates the ascending and descending commands so that controls bound to them
            // reflect the new sort.
            RefreshSortCommandsCanExecute();
        }

        private void OnCommandManagerRequerySuggested(object sender, EventArgs e)
        {
            RefreshSortCommandsCanExecute();
        }

        private void RefreshSortCommandsCanExecute()
        {
            SortAscendingCommand.RaiseCanExecuteChanged();
            SortDescendingCommand.RaiseCanExecuteChanged();
        }

        private string GetColumnSortingMember(GridViewColumnHeader header)
        {
            var parent = header?.Parent as GridViewHeaderRowPresenter;
            // The header's column is found by matching the column Header to this header's Content.
            // A null header, or a parent that is not a header row presenter, yields a null column.
            var column = parent?.Columns.FirstOrDefault(col => col.Header == header.Content);

            return ListViewExtension.GetSortingMemberPath(column);
        }

        private bool CanSort(ListSortDirection direction, GridViewColumnHeader header)
        {
            var sortingMemberPath = GetColumnSortingMember(header);

            return CanSort(direction, sortingMemberPath);
        }
        private bool CanSort(ListSortDirection direction, string sortingMemberPath)
        {
            // Returns false only if this exact column-and-direction pair is already sorted; the
            // opposite direction on the same column is still allowed.
            return !CollectionView.SortDescriptions.Any(descr => descr.PropertyName == sortingMemberPath && descr.Direction == direction);
        }

        private readonly SortCommands _sortCommands = new SortCommands();

        /// <summary>
        /// The column sort commands, held apart so that this view model's type loads where WPF is
        /// missing (the API's container registers it under Mono); same commands as before.
        /// </summary>
        private sealed class SortCommands
        {
            public DelegateCommand<GridViewColumnHeader> Sort;
            public DelegateCommand<GridViewColumnHeader> Ascending;
            public DelegateCommand<GridViewColumnHeader> Descending;
        }
    }
}
