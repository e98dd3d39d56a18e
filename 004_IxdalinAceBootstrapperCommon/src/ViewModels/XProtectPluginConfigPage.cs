/*
 * A wizard page view model that lets the user pick the folder for the plugin files, validates that
 * choice and stores it in the bootstrapper string variable "PluginInstallFolder". The constructor
 * sets a default folder under Program Files and registers the validation rules. Initialize then
 * reads the install state and any saved folder, and turns validation on. The IDataErrorInfo
 * indexer reports rule errors only while validation is on. CommitPage writes the trimmed folder
 * back, and RollbackPage turns validation off again. Every property change asks the installer's
 * Next command to re-evaluate whether it can run.
 */
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Properties;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    /// <summary>
    /// XProtect Plugin Config Page
    /// <para>
    /// Performs the configuration of the AMS xProtect plugin, namely the installation location
    /// of the .dlls that get registered into the XP server
    /// </para>
    /// </summary>
    public class XProtectPluginConfigPage : InstallerPageBase, IDataErrorInfo
    {
        /// <summary>
        /// May be null; ShouldBeDisplayed and Initialize both check for that before using it.
        /// </summary>
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private readonly ValidationHelper _validator;
        /// <summary>
        /// Stays false until Initialize runs, so the default folder shows no errors before the page
        /// is entered.
        /// </summary>
        private bool _validationEnabled;
        private string _installFolder;
        private bool _isInstalled;

        #region Constructors

        public XProtectPluginConfigPage()
            : this(new Package(), new BootstrapperModel(), new InstallerViewModel())
        {
        }

        public XProtectPluginConfigPage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;
            // Any property change, including the derived FreeSpace, makes the Next command recheck
            // its enabled state.
            PropertyChanged += (sender, args) =>
            {
                _installerViewModel?.NextCommand.RaiseCanExecuteChanged();
            };

            // Commands
            BrowseCommand = new DelegateCommand(DoBrowse, o => !IsInstalled);

            // Defaults
            var path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // This is only a starting value; Initialize replaces it when the bootstrapper already
            // holds a saved folder.
            InstallFolder = path + @"\Milestone\XProtect Event Server\MIPPlugins\AmsPlugin";
            IsNextButtonVisible = true;
            IsBackButtonVisible = true;

            // Validations
            _validator = new ValidationHelper();
            // No custom message is passed for the empty check, unlike the path rule below, which
            // uses a resource string.
            _validator.AddNonEmptyRule(nameof(InstallFolder), () => InstallFolder, null);
            _validator.AddRule(nameof(InstallFolder), () => InstallFolder, PathUtil.IsValidPath, Resources.Validation_InvalidPath);
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Installation folder
        /// </summary>
        public string InstallFolder
        {
            get { return _installFolder; }
            set
            {
                // An ordinal comparison, so assigning the same text raises no notifications.
                if (!string.Equals(value, _installFolder))
                {
                    _installFolder = value;
                    OnPropertyChanged(nameof(InstallFolder));
                    // FreeSpace is computed from InstallFolder on every read, so it is announced
                    // here for bound views to refresh it.
                    OnPropertyChanged(nameof(FreeSpace));
                    _installerViewModel?.NextCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// If the plugin is currently installed
        /// </summary>
        public bool IsInstalled
        {
            get { return _isInstalled; }
            set
            {
                if (_isInstalled != value)
                {
                    _isInstalled = value;
                    OnPropertyChanged(nameof(IsInstalled));
                    BrowseCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Free Space remaining on the Drive
        /// </summary>
        public string FreeSpace => DiskUtil.GetFreeSpace(InstallFolder);

        #endregion Public Properties

        #region Commands

        public DelegateCommand BrowseCommand { get; }

        #endregion Commands

        #region Public Methods

        public override bool ShouldBeDisplayed(LaunchAction action)
        {
            // The page never appears during uninstall, whatever the package state.
            if (action == LaunchAction.Uninstall)
                return false;

            if (_package == null)
                return false;

            // The page is shown only when the package is requested to be cached, present or
            // repaired.
            switch (_package.RequestState)
            {
                case RequestState.Cache:
                case RequestState.Present:
                case RequestState.Repair:
                    return true;

                case RequestState.None:
                default:
                    return false;
            }
        }

        public override void Initialize()
        {
            if (_package != null)
            {
                IsInstalled = _package.IsInstalledOrUpgrading();
            }

            var value = _bootstrapper.GetStringVariable("PluginInstallFolder");
            if (value != null)
            {
                // Trailing backslashes are stripped, so "C:\Plugins\\" becomes "C:\Plugins"; a
                // missing variable keeps the default.
                InstallFolder = value.TrimEnd('\\');
            }
            // Set last, so the assignments above do not raise errors while the page is being set
            // up.
            _validationEnabled = true;
        }

        public override bool ValidatePage()
        {
            return _validator.ValidateAll();
        }

        public override bool CommitPage()
        {
            // Trim removes only surrounding whitespace; trailing backslashes were already dropped
            // in Initialize.
            _bootstrapper.UpdateStringVariable("PluginInstallFolder", _installFolder.Trim());
            return true;
        }

        public override bool RollbackPage()
        {
            // Turning validation off and re-raising InstallFolder makes bindings query the indexer
            // again, which clears the shown errors when the user leaves via Back.
            _validationEnabled = false;
            OnPropertyChanged(nameof(InstallFolder));
            return true;
        }

        #endregion Public Methods

        #region IDataErrorInfo Implementation

        string IDataErrorInfo.Error
        {
            // Page-level errors are always empty; messages come only per property through the
            // indexer.
            get { return string.Empty; }
        }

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

        #endregion IDataErrorInfo Implementation

        #region Internal Methods

        private void DoBrowse(object data = null)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                // Cancelling the dialog leaves the current folder unchanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    InstallFolder = dialog.SelectedPath;
                }
            }
        }

        #endregion Internal Methods
    }
}
