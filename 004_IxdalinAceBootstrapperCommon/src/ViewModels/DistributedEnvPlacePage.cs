/*
 * Lets the user choose which part of a distributed setup this machine gets: the ACS side or the
 * mobile access backend. Each choice comes through one of two commands, which set the tri-state
 * IsDistributedACS and the view model's SetupContext. The setter then refreshes the progress bar
 * and the two active flags and writes the choice to the bootstrapper. The page cannot pass
 * validation until a choice is made, and Initialize reapplies the setup context for a choice that
 * is already present.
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
    public class DistributedEnvPlacePage : InstallerPageBase, IDataErrorInfo
    {
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private bool _isInstalled;

        private readonly ValidationHelper _validator;
        private bool _validationEnabled;

        public DistributedEnvPlacePage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;
            // Both commands can always run; they differ only in the value and the context they
            // set.
            this.MobileAccessBackendCommand = new DelegateCommand((o) => this.MobileAccessBackendCommandClick(), (t) => true);
            this.ACSCommand = new DelegateCommand((o) => this.ACSClick(), (t) => true);
            PropertyChanged += (sender, args) => { _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); };

            // Null means no choice yet, and the rule below treats that as invalid.
            IsDistributedACS = default(bool?);
            IsNextButtonVisible = true;
            IsBackButtonVisible = true;
            IsCancelButtonVisible = true;
            _validator = new ValidationHelper();
            // default(bool?) is null, so both true and false pass and only a missing choice fails.
            _validator.AddRule("IsDistributedACS", new ValidationHelper.Rule<bool?>(() => this.IsDistributedACS, c => c != default(bool?), Resources.Validation_ValueMustBeSpecified));
        }

        private void MobileAccessBackendCommandClick()
        {
            this.IsDistributedACS = false;
            this._installerViewModel.SetupContext = Resources.Context_Distributed_Backend;
        }

        private void ACSClick()
        {
            this.IsDistributedACS = true;
            this._installerViewModel.SetupContext = Resources.Context_Distributed_CompanionWizard;
        }

        public DelegateCommand MobileAccessBackendCommand
        {
            get;
        }

        public DelegateCommand ACSCommand
        {
            get;
        }

        /// <summary>
        /// Both active flags are false while IsDistributedACS is null, so neither option shows as
        /// selected.
        /// </summary>
        public bool MobileAccessBackendActive => _isDistributedACS == false;

        public bool ACSActive => _isDistributedACS == true;

        /// <summary>
        /// Any value other than true, including null, gives the mobile access bar.
        /// </summary>
        public List<IxdalinProgressBarItem> ProgressBarItems => _isDistributedACS == true ? DistributedAcs : DistributedMobileAccess;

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

        private bool? _isDistributedACS;

        public bool? IsDistributedACS
        {
            get
            {
                return this._isDistributedACS;
            }
            set
            {
                if (value == this._isDistributedACS)
                {
                    return;
                }
                this._isDistributedACS = value;
                OnPropertyChanged("IsDistributedACS");
                OnPropertyChanged("ProgressBarItems");
                OnPropertyChanged("MobileAccessBackendActive");
                OnPropertyChanged("ACSActive");
                // Written as bool.ToString text, "True" or "False"; a null choice is stored as
                // "False".
                _bootstrapper.UpdateStringVariable("IsDistributedACS", (this._isDistributedACS == true).ToString());
            }
        }

        public override void Initialize()
        {
            if (_package != null)
            {
                IsInstalled = _package.IsInstalledOrUpgrading();
            }

            _validationEnabled = true;
            // Restores SetupContext from an existing choice so the wizard context matches it; with
            // no choice the context is left as it is.
            if (this.IsDistributedACS != null)
            {
                this._installerViewModel.SetupContext = this.IsDistributedACS.Value ? Resources.Context_Distributed_CompanionWizard : Resources.Context_Distributed_Backend;
            }
        }

        public override bool ValidatePage()
        {
            return _validator.ValidateAll();
        }

        public override bool CommitPage()
        {
            // Repeats the setter's write, so the variable holds the committed choice.
            _bootstrapper.UpdateStringVariable("IsDistributedACS", (this._isDistributedACS == true).ToString());
            return true;
        }

        public override bool RollbackPage()
        {
            _validationEnabled = false;
            // With validation turned off, raising IsDistributedACS makes the view re-query the
            // indexer and drop its error text.
            OnPropertyChanged("IsDistributedACS");
            return true;
        }

        public override bool ShouldBeDisplayed(LaunchAction action)
        {
            if (action == LaunchAction.Uninstall)
            {
                return false;
            }

            // Shown for every distributed setup, whichever side is chosen, except on Uninstall.
            return PageFactory.IsDistributed(_bootstrapper);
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
