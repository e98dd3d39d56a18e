/*
 * Step of the distributed mobile access flow that blocks progress until the user marks a process
 * as done. CompleteCommand and UnCompleteCommand set IsCompletedACSProcess to true or false. The
 * single validation rule passes only when the flag is true, so ValidatePage fails until the user
 * has confirmed completion. Every property change makes the Next command re-query, so its state
 * follows the flag. Nothing is written to the bootstrapper.
 */
using System;
using System.Collections.Generic;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.ComponentModel;
using Ixdalin.Ace.Bootstrapper.Common.Controls;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Ixdalin.Ace.Bootstrapper.Common.Properties;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    public class DistributedMobileAccessSwitchMachinePage : InstallerPageBase, IDataErrorInfo
    {
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private bool _isInstalled;

        private readonly ValidationHelper _validator;
        private bool _validationEnabled;

        public DistributedMobileAccessSwitchMachinePage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;
            // Uses the parameterless DelegateCommand form; the two commands only flip the flag and
            // keep no other state.
            CompleteCommand = new DelegateCommand(() =>
            {
                this.IsCompletedACSProcess = true;
            });

            UnCompleteCommand = new DelegateCommand(() =>
            {
                this.IsCompletedACSProcess = false;
            });


            PropertyChanged += (sender, args) => { _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); };

            // Starts false, so a new page fails validation until CompleteCommand runs.
            IsCompletedACSProcess = false;
            IsNextButtonVisible = true;
            IsBackButtonVisible = true;
            IsCancelButtonVisible = true;
            _validator = new ValidationHelper();
            // The predicate returns the flag itself: true passes, and false gives the
            // ValueMustBeSpecified message.
            _validator.AddRule("IsCompletedACSProcess", new ValidationHelper.Rule<bool>(() => IsCompletedACSProcess, v => v, Resources.Validation_ValueMustBeSpecified));
        }

        public DelegateCommand CompleteCommand
        {
            get;
        }

        public DelegateCommand UnCompleteCommand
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

        private bool _isCompletedACSProcess;

        public bool IsCompletedACSProcess
        {
            get
            {
                return this._isCompletedACSProcess;
            }
            set
            {
                // Skipping equal values means no PropertyChanged is raised, and so no Next
                // re-query happens, when the same command runs twice.
                if (value == this._isCompletedACSProcess)
                {
                    return;
                }
                this._isCompletedACSProcess = value;
                OnPropertyChanged("IsCompletedACSProcess");
            }
        }

        public override void Initialize()
        {
            if (_package != null)
            {
                IsInstalled = _package.IsInstalledOrUpgrading();
            }

            // Validation messages show from now until RollbackPage turns them off.
            _validationEnabled = true;
        }

        public override bool ValidatePage()
        {
            return _validator.ValidateAll();
        }

        public override bool CommitPage()
        {
            return true;
        }

        public override bool RollbackPage()
        {
            _validationEnabled = false;
            return true;
        }

        public override bool ShouldBeDisplayed(LaunchAction action)
        {
            if (action == LaunchAction.Uninstall)
            {
                return false;
            }

            // Shown for any action but Uninstall, and only in a distributed setup where
            // IsDistributedMobileAccess holds.
            return PageFactory.IsDistributed(_bootstrapper) && PageFactory.IsDistributedMobileAccess(_bootstrapper);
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
    }
}
