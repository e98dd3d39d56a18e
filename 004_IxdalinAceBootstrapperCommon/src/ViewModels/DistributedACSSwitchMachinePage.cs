/*
 * Step of the distributed ACS flow that asks the user to confirm before going on. This class sets
 * no Next button; it shows a custom button labelled with the Confirm resource instead.
 * CustomAction runs the wizard's Next command, so confirming moves on just as Next would. No
 * validation rules are added and nothing is written to the bootstrapper; the page only tracks
 * whether the package is installed or upgrading and shows the distributed ACS progress bar.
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
    public class DistributedACSSwitchMachinePage : InstallerPageBase, IDataErrorInfo
    {
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private bool _isInstalled;

        private readonly ValidationHelper _validator;
        private bool _validationEnabled;

        public DistributedACSSwitchMachinePage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;
            PropertyChanged += (sender, args) => { _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); };

            // This class never sets IsNextButtonVisible; the custom Confirm button and
            // CustomAction take the place of Next.
            IsCustomButtonVisible = true;
            CustomButtonText = Resources.InstallerView_Confirm;
            IsBackButtonVisible = true;
            IsCancelButtonVisible = true;
            _validator = new ValidationHelper();
        }

        public List<IxdalinProgressBarItem> ProgressBarItems => DistributedAcs;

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

        public override void CustomAction()
        {
            // Runs the wizard's Next command with a null parameter, so Confirm leads to the same
            // next step that Next would.
            _installerViewModel.NextCommand.Execute(null);
        }

        public override void Initialize()
        {
            if (_package != null)
            {
                IsInstalled = _package.IsInstalledOrUpgrading();
            }

            // The indexer reports validator messages from now until RollbackPage clears the flag.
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

            // Shown for any action except Uninstall, and only when the setup is distributed and
            // IsDistributedACS holds.
            return PageFactory.IsDistributed(_bootstrapper) && PageFactory.IsDistributedACS(_bootstrapper);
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
