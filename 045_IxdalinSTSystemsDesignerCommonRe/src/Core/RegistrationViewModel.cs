using System;
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Online registration form: the e-mail and the two agreements. Register hands the entered data to
    /// the flow through RequestRegistration; it is possible only after the privacy statement is agreed.
    /// </summary>
    public class RegistrationViewModel : BaseRegistrationViewModel
    {
        private readonly DelegateCommand _register;
        private string _email;

        internal event EventHandler<EventArgs<RegistrationRequestData>> RequestRegistration = (c, e) => { };

        public RegistrationViewModel(string country, IFileResourceMappingFactory fileResourceFactory)
            : base(fileResourceFactory)
        {
            Country = country;
            AgreePrivacyStatementEnabled = true;
            _register = new DelegateCommand(RegisterExecute, CanRegister);
            UpdateDataProtectionNotice(country);
        }

        public string Country { get; }

        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    OnPropertyChanged("Email");
                    _register.RaiseCanExecuteChanged();
                }
            }
        }

        public ICommand Register
        {
            get { return _register; }
        }

        protected override void AgreePrivacyStatementChanged()
        {
            _register.RaiseCanExecuteChanged();
        }

        private bool CanRegister()
        {
            return AgreePrivacyStatement;
        }

        private void RegisterExecute()
        {
            RequestRegistration.Invoke(this, new EventArgs<RegistrationRequestData>(new RegistrationRequestData
            {
                Country = Country,
                Email = Email,
                AgreePrivacyStatement = AgreePrivacyStatement,
                AgreeReceiveInformation = AgreeReceiveInformation
            }));
        }
    }
}
