/*
 * Collects a target directory and a password, then generates a distributed ACS configuration file
 * through ConfigurationFileWorker, and lets the wizard advance only after that succeeds for the
 * current inputs. Setting either input publishes it as a bootstrapper string variable, clears the
 * created flag and re-queries CreateFileCommand, which is enabled only while every validation rule
 * passes. File creation runs asynchronously under the installer's IsBusy flag, reads the DNS, IP,
 * identity server and certificate variables from the bootstrapper, and turns each failure result
 * into a status message. Validation errors reach the view through IDataErrorInfo only between
 * Initialize and RollbackPage.
 */
using Ixdalin.Ace.Bootstrapper.Common.Controls;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Properties;
using Ixdalin.Ace.Bootstrapper.Common.Utils;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Windows.Forms;

using static Ixdalin.Ace.Bootstrapper.Common.Utils.ValidationHelper;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    /// <summary>
    /// Interaction logic for the DistributedACSCreateFilePage class.
    /// </summary>
    public class DistributedACSCreateFilePage : InstallerPageBase, IDataErrorInfo
    {
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private bool _isInstalled;
        private readonly ValidationHelper _validator;
        private bool _validationEnabled;
        private SecureString _userPassword;
        private string _directoryName;
        /// <summary>
        /// True only after a successful create; reset whenever the directory or password changes,
        /// so a file made for older inputs cannot unlock Next.
        /// </summary>
        private bool _wasFileCreated;
        private bool _errorCreateFileStatus;
        private string _createFileStatus;

        /// <summary>
        /// Initializes a new instance of the <see cref="DistributedACSCreateFilePage"/> class.
        /// </summary>
        /// <param name="package"></param>
        /// <param name="bootstrapper"></param>
        /// <param name="installerViewModel"></param>
        public DistributedACSCreateFilePage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;

            BrowseDirectoryCommand = new DelegateCommand(new Action<object>(DoBrowseDirectory), f => true);
            // CanExecute reads _validator through a lambda, so it is evaluated later, not here
            // where _validator is still unassigned.
            CreateFileCommand = new DelegateCommand(obj => DoCreateFileAsync(), f => _validator.ValidateAll());

            PropertyChanged +=
                (sender, args) =>
                _installerViewModel?.NextCommand.RaiseCanExecuteChanged();

            // Must come after the commands are created, because the UserPassword setter calls
            // CreateFileCommand.RaiseCanExecuteChanged.
            UserPassword = new SecureString();

            IsNextButtonVisible = true;
            IsBackButtonVisible = true;
            IsCancelButtonVisible = true;

            _validator = new ValidationHelper();

            _validator.AddNonEmptyRule(nameof(DirectoryName), () => DirectoryName);
            _validator.AddRule(
                nameof(DirectoryName),
                () => DirectoryName,
                PathUtil.IsValidPath,
                Properties.Resources.Validation_InvalidPath);

            // The password must be longer than three characters: a three-character password fails,
            // and four passes.
            _validator.AddRule(
                nameof(UserPassword),
                new Rule<SecureString>(
                    () => UserPassword,
                    c => { return c.Length > 3; },
                    Properties.Resources.Validation_ValueMustBeSpecified));

            // Publishes the directory variable while the field is still unset, before the user
            // enters anything.
            _bootstrapper.UpdateStringVariable(nameof(DirectoryName), DirectoryName);
        }

        public DelegateCommand CreateFileCommand { get; }

        public DelegateCommand BrowseDirectoryCommand { get; }

        public List<IxdalinProgressBarItem> ProgressBarItems => DistributedAcs;

        #region Bindings

        public bool IsInstalled
        {
            get
            {
                return _isInstalled;
            }
            set
            {
                if (_isInstalled == value)
                {
                    return;
                }

                _isInstalled = value;
                OnPropertyChanged(nameof(IsInstalled));
            }
        }

        public bool ErrorCreateFileStatus
        {
            get
            {
                return _errorCreateFileStatus;
            }
            set
            {
                if (_errorCreateFileStatus == value)
                {
                    return;
                }

                _errorCreateFileStatus = value;
                OnPropertyChanged(nameof(ErrorCreateFileStatus));
            }
        }

        public string CreateFileStatus
        {
            get
            {
                return _createFileStatus;
            }
            set
            {
                if (_createFileStatus == value)
                {
                    return;
                }

                _createFileStatus = value;
                OnPropertyChanged(nameof(CreateFileStatus));
            }
        }

        public SecureString UserPassword
        {
            get
            {
                return _userPassword;
            }
            set
            {
                // Compared with ValidationHelper.SecureStringsAreEqual rather than by reference,
                // so assigning an equal password changes nothing.
                if (ValidationHelper.SecureStringsAreEqual(value, _userPassword))
                {
                    return;
                }

                _userPassword = value;
                // A changed password invalidates any file already created, so ValidatePage fails
                // until the file is created again.
                _wasFileCreated = false;
                OnPropertyChanged(nameof(UserPassword));
                _bootstrapper.UpdateStringVariable(nameof(UserPassword), _userPassword);
                CreateFileCommand.RaiseCanExecuteChanged();
            }
        }

        public string DirectoryName
        {
            get
            {
                return _directoryName;
            }
            set
            {
                if (value == _directoryName)
                {
                    return;
                }

                _directoryName = value;
                // A changed directory likewise forces the file to be created again before the page
                // can validate.
                _wasFileCreated = false;
                OnPropertyChanged(nameof(DirectoryName));
                _bootstrapper.UpdateStringVariable(nameof(DirectoryName), _directoryName);
                CreateFileCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        /// <inheritdoc/>
        public override void Initialize()
        {
            if (_package != null)
            {
                IsInstalled = _package.IsInstalledOrUpgrading();
            }

            // From here on the IDataErrorInfo indexer reports rule failures, so fields show no
            // errors before the page has been initialized.
            _validationEnabled = true;
        }

        /// <inheritdoc/>
        public override bool ValidatePage()
        {
            // Both conditions are needed. For example, after a successful create, editing the
            // directory clears _wasFileCreated, and this returns false even though the new path is
            // valid.
            return _validator.ValidateAll() && _wasFileCreated;
        }

        /// <inheritdoc/>
        public override bool CommitPage()
        {
            _bootstrapper.UpdateStringVariable(nameof(UserPassword), _userPassword);
            // The committed directory is trimmed, matching what the worker was given, while the
            // setter stores the value as typed.
            _bootstrapper.UpdateStringVariable(nameof(DirectoryName), _directoryName.Trim());

            return true;
        }

        /// <inheritdoc/>
        public override bool RollbackPage()
        {
            // Validation is disabled first, so the PropertyChanged events below make bound views
            // re-read the indexer, which now returns empty strings and clears the shown errors.
            _validationEnabled = false;
            OnPropertyChanged(nameof(DirectoryName));
            OnPropertyChanged(nameof(UserPassword));

            return true;
        }

        /// <inheritdoc/>
        public override bool ShouldBeDisplayed(LaunchAction action)
        {
            if (action == LaunchAction.Uninstall)
            {
                return false;
            }

            return PageFactory.IsDistributed(_bootstrapper)
                && PageFactory.IsDistributedACS(_bootstrapper);
        }

        #region IDataErrorInfo

        /// <summary>
        /// No object-level error is reported; all errors are given per property through the
        /// indexer.
        /// </summary>
        string IDataErrorInfo.Error => string.Empty;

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

        private void DoBrowseDirectory(object data = null)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // Only an OK result updates DirectoryName, through its setter, which also publishes
            // the variable and resets the created flag.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DirectoryName = dialog.SelectedPath;
            }
        }

        private async void DoCreateFileAsync()
        {
            // Clears any earlier success and error flag before the busy check, so even a rejected
            // second attempt leaves Next disabled.
            SetResult(false);

            // Another operation holding IsBusy, such as a create still running, makes this call
            // return without starting a new worker.
            if (_installerViewModel.IsBusy)
            {
                return;
            }

            _installerViewModel.IsBusy = true;

            try
            {
                _bootstrapper.Log(LogLevel.Debug, "Creating config file, directory=" + _directoryName);

                // The worker takes the trimmed directory, the page's password and the other
                // settings as bootstrapper string variables read at this moment.
                var worker = new ConfigurationFileWorker
                {
                    DnsName = _bootstrapper.GetStringVariable("DnsName"),
                    IPAddress = _bootstrapper.GetStringVariable("IPAddress"),
                    DirectoryName = _directoryName.Trim(),
                    UserPassword = _userPassword,
                    IdentityServerHostnamePort = _bootstrapper.GetStringVariable("IdentityServerHostnamePort"),
                    CreateCertificate = _bootstrapper.GetStringVariable("CreateCertificate"),
                };

                // The bootstrapper's Log method is passed as the worker's logging callback.
                var result = await worker.Create(_bootstrapper.Log);
                _bootstrapper.Log(LogLevel.Debug, $"Creating config file, result={result}");
                // Only a Success result marks the file as created and so can unlock the Next
                // button.
                SetResult(result == ConfigurationFileResultEnum.Success);
                if (result != ConfigurationFileResultEnum.Success)
                {
                    // Set after SetResult has cleared it, so the error flag stays on for this
                    // failed result.
                    ErrorCreateFileStatus = true;

                    switch (result)
                    {
                        case ConfigurationFileResultEnum.Success:
                            break;
                        case ConfigurationFileResultEnum.AmsBisNotFound:
                            CreateFileStatus = Resources.DistributedACSCreateFile_ErrorAmsBisNotFound;
                            break;
                        case ConfigurationFileResultEnum.IdentityServerNotFound:
                            CreateFileStatus = Resources.DistributedACSCreateFile_ErrorIdentityServerNotFound;
                            break;
                        case ConfigurationFileResultEnum.IxdalinCertificateToolNotFound:
                            CreateFileStatus = Resources.DistributedACSCreateFile_ErrorIxdalinCertificateToolNotFound;
                            break;
                        case ConfigurationFileResultEnum.IxdalinCertificateNotFound:
                            CreateFileStatus = Resources.DistributedACSCreateFile_ErrorIxdalinCertificateNotFound;
                            break;
                        case ConfigurationFileResultEnum.IxdalinRootCertificateNotFound:
                            CreateFileStatus = Resources.DistributedACSCreateFile_ErrorIxdalinRootCertificateNotFound;
                            break;
                    }
                }
            }
            catch
            {
                // Any exception counts as failure; CreateFileStatus is left unchanged and
                // SetResult clears the error flag.
                SetResult(false);
            }
            finally
            {
                // IsBusy is released on every path once it has been taken, including after
                // exceptions.
                _installerViewModel.IsBusy = false;
            }
        }

        private void SetResult(bool isDone)
        {
            // Called from a thread without access to the WPF context, the method re-invokes itself
            // through that context and returns, so the flag and the Next refresh always run with
            // access.
            if (!_installerViewModel.WpfContext.HasAccess())
            {
                _installerViewModel.WpfContext.Invoke(() => SetResult(isDone));

                return;
            }

            ErrorCreateFileStatus = false;
            _wasFileCreated = isDone;
            // Next is re-queried because ValidatePage depends on _wasFileCreated, which does not
            // raise PropertyChanged itself.
            _installerViewModel?.NextCommand.RaiseCanExecuteChanged();
        }
    }
}
