/*
 * Final page of the distributed ACS setup flow, offering a single Finish button that ends the
 * bootstrapper instead of the usual wizard navigation. It appears only when the launch action is
 * not Uninstall and both PageFactory checks pass for the bootstrapper model. Initialize records
 * whether the package is installed or upgrading, and committing or rolling back the page always
 * succeeds without doing anything.
 */
namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    using Ixdalin.Ace.Bootstrapper.Common.Models;
    using Ixdalin.Ace.Bootstrapper.Common.Utils;

    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;


    /// <summary>
    /// Interaction logic for the distributed ACS congratulations view.
    /// </summary>
    public class DistributedACSCongratulationsPage : InstallerPageBase
    {
        private readonly Package _package;
        private readonly BootstrapperModel _bootstrapper;
        private readonly InstallerViewModel _installerViewModel;
        private bool _isInstalled;

        public DistributedACSCongratulationsPage(Package package, BootstrapperModel bootstrapper, InstallerViewModel installerViewModel)
        {
            _package = package;
            _bootstrapper = bootstrapper;
            _installerViewModel = installerViewModel;

            // Any property change on this page, including IsInstalled, makes the shared Next
            // command re-evaluate whether it can run; the null-conditional lets the page exist
            // without an installer view model.
            PropertyChanged +=
                (sender, args) =>
                _installerViewModel?.NextCommand.RaiseCanExecuteChanged();

            IsCustomButtonVisible = true;
            CustomButtonText = Properties.Resources.InstallerView_Finish;
        }

        public bool IsInstalled
        {
            get
            {
                return _isInstalled;
            }
            set
            {
                // Assigning the same value returns early, so no PropertyChanged is raised and the
                // Next command is not re-queried.
                if (_isInstalled == value)
                {
                    return;
                }

                _isInstalled = value;
                OnPropertyChanged(nameof(IsInstalled));
            }
        }

        public override void Initialize()
        {
            // With no package, IsInstalled keeps its default of false.
            if (_package != null)
            {
                IsInstalled = _package.IsInstalledOrUpgrading();
            }
        }

        public override void CustomAction()
        {
            // The base handling runs before the bootstrapper is asked to quit.
            base.CustomAction();

            // Abort the boostrap process.
            _bootstrapper?.Quit();
        }

        public override bool CommitPage()
        {
            return true;
        }

        public override bool RollbackPage()
        {
            return true;
        }

        public override bool ShouldBeDisplayed(LaunchAction action)
        {
            // Uninstall never shows this page; for any other action both distributed checks must
            // hold.
            if (action == LaunchAction.Uninstall)
            {
                return false;
            }

            return PageFactory.IsDistributed(_bootstrapper)
                && PageFactory.IsDistributedACS(_bootstrapper);
        }
    }
}
