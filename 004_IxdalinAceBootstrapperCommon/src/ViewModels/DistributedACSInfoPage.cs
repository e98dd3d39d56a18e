/*
 * Informational step of the distributed ACS flow that collects no input. It shows the distributed
 * ACS progress bar, records whether the package is already installed or upgrading, and offers
 * Next, Back and Cancel. Its validator gets no rules and CommitPage writes nothing to the
 * bootstrapper, so the page only takes part in the wizard's display, initialize, validate and
 * commit sequence.
 */
using Ixdalin.Ace.Bootstrapper.Common.Controls;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    public class DistributedACSInfoPage : InstallerPageBase, IDataErrorInfo
    {
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private bool _isInstalled;

        private readonly ValidationHelper _validator;
        private bool _validationEnabled;

        public DistributedACSInfoPage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;
            // Any property change makes the Next command re-query whether it can run.
            PropertyChanged += (sender, args) => { _installerViewModel?.NextCommand.RaiseCanExecuteChanged(); };

            IsNextButtonVisible = true;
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

        public override void Initialize()
        {
            if (_package != null)
            {
                // IsInstalled is set only when a package was supplied; otherwise it keeps its last
                // value, which starts as false.
                IsInstalled = _package.IsInstalledOrUpgrading();
            }

            // From here on the IDataErrorInfo indexer asks the validator for messages;
            // RollbackPage turns this off again.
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
            // IsDistributedACS also holds.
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
