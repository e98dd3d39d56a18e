/*
 * Offline activation screen. Its three commands all end in the one Activate event, and the string
 * it carries tells the outcome apart: the entered code, null for close, or empty for going back to
 * user data.
 */
using System;
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public class OfflineRegistrationViewModel : BaseRegistrationViewModel
    {
        private string _activationCode;

        private readonly DelegateCommand _activate;

        /// <summary>
        /// Listeners must read the value: a non-empty code means activate, null means closed, and
        /// string.Empty means back to the user-data step.
        /// </summary>
        internal event EventHandler<EventArgs<string>> Activate = (c, e) => { };

        public OfflineRegistrationViewModel(IFileResourceMappingFactory fileResourceFactory) : base(fileResourceFactory)
        {
            _activate = new DelegateCommand(ActivateExecute, CanActivate);
            CloseCommand = new DelegateCommand(CloseExecute);
            BackToUserDataCommand = new DelegateCommand(BackToUserDataExecute);
        }

        public string ActivationCode
        {
            get { return _activationCode; }
            set
            {
                if (_activationCode != value)
                {
                    _activationCode = value;
                    OnPropertyChanged("ActivationCode");
                    // Re-evaluates CanActivate, so the Activate button enables as soon as a code
                    // is typed and disables when it is cleared.
                    _activate.RaiseCanExecuteChanged();
                }
            }
        }

        public ICommand ActivateCommand
        {
            get { return _activate; }
        }

        public ICommand CloseCommand { get; }

        public ICommand BackToUserDataCommand { get; }

        private void ActivateExecute()
        {
            Activate.Invoke(this, new EventArgs<string>(ActivationCode));
        }

        private void CloseExecute()
        {
            // Null here marks closing, unlike the empty string used for going back.
            Activate.Invoke(this, new EventArgs<string>(null));
        }

        private void BackToUserDataExecute()
        {
            Activate.Invoke(this, new EventArgs<string>(string.Empty));
        }

        /// <summary>
        /// False for both null and empty. A bound Activate button therefore cannot send a value
        /// that looks like close or back.
        /// </summary>
        private bool CanActivate()
        {
            return !string.IsNullOrEmpty(ActivationCode);
        }
    }
}
