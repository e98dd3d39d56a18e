/*
 * Collects the path to a ZIP settings file and its password, and checks that the password opens
 * that file before the wizard can go on. The path comes from a file dialog behind
 * BrowseFileCommand or from binding. Both values are written to bootstrapper variables as they
 * change and again on commit. Because the password rules read the current path, changing the path
 * raises SettingFilePassword again, so the view re-checks the password against the new file.
 */
using System;
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.ComponentModel;
using Ixdalin.Ace.Bootstrapper.Common.Controls;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Ixdalin.Ace.Bootstrapper.Common.Properties;
using System.IO;
using Microsoft.Win32;
using System.Security;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    public class DistributedMobileAccessUploadFilePage : InstallerPageBase, IDataErrorInfo
    {
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private bool _isInstalled;

        private readonly ValidationHelper _validator;
        private bool _validationEnabled;

        private string _acsSettingFilePath;
        /// <summary>
        /// Held as a SecureString and passed to the bootstrapper in that form; the constructor
        /// gives it an empty instance.
        /// </summary>
        private SecureString _settingFilepassword;

        public DistributedMobileAccessUploadFilePage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;
            BrowseFileCommand = new DelegateCommand(this.DoBrowseFile, (f) => true);
            PropertyChanged += (sender, args) => { _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); };

            // Starts empty, so the length rule fails until at least four characters are entered.
            SettingFilePassword = new SecureString();

            IsNextButtonVisible = true;
            IsBackButtonVisible = true;
            IsCancelButtonVisible = true;
            _validator = new ValidationHelper();
            _validator.AddNonEmptyRule("ACSSettingFilePath", () => ACSSettingFilePath, null);
            // The length must exceed 3, so "abc" fails and "abcd" passes; both rules are keyed on
            // SettingFilePassword, so the indexer reports either failure for that property.
            _validator.AddRule("SettingFilePassword", new ValidationHelper.Rule<SecureString>(() => SettingFilePassword, c => c.Length > 3, Resources.Validation_ValueMustBeSpecified));
            _validator.AddRule("SettingFilePassword", new ValidationHelper.Rule<SecureString>(() => SettingFilePassword, CheckZIPPassword, Resources.Validation_ValueMustBeSpecified));
            // Runs while the path field is still unassigned, so the variable starts with the
            // field's initial value.
            _bootstrapper.UpdateStringVariable("ACSSettingFilePath", ACSSettingFilePath);
        }

        public DelegateCommand BrowseFileCommand
        {
            get;
        }


        public List<IxdalinProgressBarItem> ProgressBarItems => DistributedMobileAccess;

        public bool IsInstalled
        {
            get
            {
                return _isInstalled;
            }

            set
            {
                if (_isInstalled != value)
                {
                    _isInstalled = value;
                    OnPropertyChanged("IsInstalled");
                }
            }
        }

        public string ACSSettingFilePath
        {
            get
            {
                return this._acsSettingFilePath;
            }
            set
            {
                if (value == this._acsSettingFilePath)
                {
                    return;
                }
                this._acsSettingFilePath = value;
                OnPropertyChanged("ACSSettingFilePath");
                // Raises the password as well, because CheckZIPPassword tests the password against
                // this path and its result can change with it.
                OnPropertyChanged("SettingFilePassword");
                _bootstrapper.UpdateStringVariable("ACSSettingFilePath", this._acsSettingFilePath);
            }
        }

        public SecureString SettingFilePassword
        {
            get
            {
                return this._settingFilepassword;
            }
            set
            {
                // Compares references, so assigning a different SecureString instance with the
                // same content still raises the change and updates the variable.
                if (value == this._settingFilepassword)
                {
                    return;
                }
                this._settingFilepassword = value;
                OnPropertyChanged("SettingFilePassword");
                _bootstrapper.UpdateStringVariable("SettingFilePassword", this._settingFilepassword);
            }
        }

        public override void Initialize()
        {
            if (_package != null)
            {
                IsInstalled = _package.IsInstalledOrUpgrading();
            }

            _validationEnabled = true;
        }

        public override bool ValidatePage()
        {
            return _validator.ValidateAll();
        }

        public override bool CommitPage()
        {
            // Only the path is trimmed; the password is passed on unchanged.
            _bootstrapper.UpdateStringVariable("ACSSettingFilePath", this._acsSettingFilePath.Trim());
            _bootstrapper.UpdateStringVariable("SettingFilePassword", this._settingFilepassword);
            return true;
        }

        public override bool RollbackPage()
        {
            _validationEnabled = false;
            // With validation turned off, raising both properties makes the view re-query the
            // indexer and clear both error texts.
            OnPropertyChanged("ACSSettingFilePath");
            OnPropertyChanged("SettingFilePassword");
            return true;
        }

        public override bool ShouldBeDisplayed(LaunchAction action)
        {
            if (action == LaunchAction.Uninstall)
            {
                return false;
            }
            return PageFactory.IsDistributed(_bootstrapper) && PageFactory.IsDistributedMobileAccess(_bootstrapper);
        }

        /// <summary>
        /// Returns false when the file does not exist or when CheckZIPFile throws, so a missing
        /// file or any failure while opening it looks the same as a wrong password.
        /// </summary>
        private bool CheckZIPPassword(SecureString zipPassword)
        {
            try
            {
                if (File.Exists(ACSSettingFilePath))
                {
                    return ConfigurationFileWorker.CheckZIPFile(ACSSettingFilePath, zipPassword);
                }
            }
            catch
            {
                return false;
            }
            return false;
        }
        #region IDataErrorInfo Members

        string IDataErrorInfo.Error => throw new NotImplementedException();

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if (!_validationEnabled)
                {
                    return string.Empty;
                }
                return _validator.CheckRules(columnName);
            }
        }

        #endregion

        private void DoBrowseFile(object data = null)
        {
            var dialog = new OpenFileDialog();

            // Set filter for file extension and default file extension 
            dialog.DefaultExt = ".zip";
            dialog.Filter = "ZIP|*.zip";
            // ShowDialog returns true only when the user confirms; cancelling leaves the current
            // path, and so the password check, unchanged.
            if (dialog.ShowDialog() == true)
            {
                this.ACSSettingFilePath = dialog.FileName;
            }
        }
    }
}
