/*
 * Base view model for the registration screens. It holds the consent flags for the privacy
 * statement and for receiving information, and a flag that the open and close commands toggle to
 * show or hide the statement. It also resolves the data protection notice resource for the current
 * culture and an optional country. Each setter raises change notification only when the value
 * really changes. The two consent setters then call virtual hooks, so derived screens can react
 * after bound views are notified.
 */
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public class BaseRegistrationViewModel : BaseViewModel
    {
        #region private members

        private bool _agreePrivacyStatement;
        private bool _agreePrivacyStatementEnabled;
        private bool _agreeReceiveInformation;
        /// <summary>
        /// True while the privacy statement is being shown; only the two commands below change it.
        /// </summary>
        private bool _privacyStatementMode;
        private readonly DelegateCommand _openPrivacyStatement;
        private readonly DelegateCommand _closePrivacyStatement;
        private string _privacyStatementResourceName;
        private readonly IFileResourceMappingFactory _fileResourceFactory;

        #endregion

        public BaseRegistrationViewModel(IFileResourceMappingFactory fileResourceFactory)
        {
            // Both commands go through the property rather than the field, so the view receives a
            // PrivacyStatementMode change notification.
            _openPrivacyStatement = new DelegateCommand(() => PrivacyStatementMode = true);
            _closePrivacyStatement = new DelegateCommand(() => PrivacyStatementMode = false);
            _fileResourceFactory = fileResourceFactory;

            // Needs _fileResourceFactory, so the factory must be assigned before this call. With
            // no country given, the null default is passed through to the resource lookup.
            UpdateDataProtectionNotice();
            
            // The consent checkbox starts disabled until a derived class or binding sets
            // AgreePrivacyStatementEnabled.
            _agreePrivacyStatementEnabled = false;
        }

        public bool AgreePrivacyStatement
        {
            get { return _agreePrivacyStatement; }
            set
            {
                // Setting the same value again skips both the notification and the
                // AgreePrivacyStatementChanged hook.
                if (_agreePrivacyStatement != value)
                {
                    _agreePrivacyStatement = value;
                    OnPropertyChanged("AgreePrivacyStatement");
                    AgreePrivacyStatementChanged();
                }
            }
        }

        public bool AgreePrivacyStatementEnabled
        {
            get { return _agreePrivacyStatementEnabled; }
            set
            {
                if (_agreePrivacyStatementEnabled != value)
                {
                    _agreePrivacyStatementEnabled = value;
                    OnPropertyChanged("AgreePrivacyStatementEnabled");
                }
            }
        }

        public bool AgreeReceiveInformation
        {
            get { return _agreeReceiveInformation; }
            set
            {
                if (_agreeReceiveInformation != value)
                {
                    _agreeReceiveInformation = value;
                    OnPropertyChanged("AgreeReceiveInformation");
                    AgreeReceiveInformationChanged();
                }
            }
        }

        public bool PrivacyStatementMode
        {
            get { return _privacyStatementMode; }
            set
            {
                if (_privacyStatementMode != value)
                {
                    _privacyStatementMode = value;
                    OnPropertyChanged("PrivacyStatementMode");
                }
            }
        }

        public string PrivacyStatementResourceName
        {
            get { return _privacyStatementResourceName; }
            set
            {
                if (_privacyStatementResourceName != value)
                {
                    _privacyStatementResourceName = value;
                    OnPropertyChanged("PrivacyStatementResourceName");
                }
            }
        }

        public ICommand OpenPrivacyStatement
        {
            get { return _openPrivacyStatement; }
        }

        public ICommand ClosePrivacyStatement
        {
            get { return _closePrivacyStatement; }
        }

        /// <summary>
        /// Empty by default; derived screens override it to react to a real change of the consent
        /// flag.
        /// </summary>
        protected virtual void AgreeReceiveInformationChanged()
        {
        }

        protected virtual void AgreePrivacyStatementChanged()
        {
        }

        /// <summary>
        /// Called by derived classes with a country to re-resolve the notice. It asks the factory
        /// for the DataProtectionNotice mapping, then looks up the file by culture code and
        /// country. The result is assigned through the property, so bound views see the new
        /// resource name.
        /// </summary>
        protected void UpdateDataProtectionNotice(string country = null)
        {
            IFileResourceMapping resourceMapping =
                _fileResourceFactory.Create(FileResourceType.DataProtectionNotice);
            string cultureCode = CultureHelper.GetCultureCode();
            PrivacyStatementResourceName = resourceMapping.GetFileResource(cultureCode, country);
        }
    }
}
