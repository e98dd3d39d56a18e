using System.Linq;
using Ixdalin.Ace.Bootstrapper.Common.Utils;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Ixdalin.Ace.Bootstrapper.Common.Tests
{
    /// <summary>
    /// Install, upgrade, repair and uninstall of the bundles, from detect to the exit code.
    /// </summary>
    public class BundleJobTests
    {
        [Fact]
        public void InstallPlansTheCorePackageAndKeepsThePermanentPrerequisite()
        {
            const string corePackage = "PeripheralDeviceAddonHardwareSetup";
            var run = new EngineRun(LaunchAction.Install, Display.None, corePackage);
            run.Engine.DetectedStates[corePackage] = PackageState.Absent;

            run.RunSilently();

            Assert.Equal(LaunchAction.Install, run.Engine.PlannedAction);
            Assert.Equal(RequestState.Present, run.Engine.PlannedStates[corePackage]);
            Assert.Equal(RequestState.None, run.Engine.PlannedStates["NetFx48Web"]);
            Assert.True(run.Engine.Applied);
            Assert.Equal(0, run.Engine.ExitCode);
        }

        [Fact]
        public void UpgradeOfAnOlderProductInstallsTheNewPackage()
        {
            var run = new EngineRun(LaunchAction.Install, Display.None, "MobileAccessSetup");
            run.Engine.DetectedStates["MobileAccessSetup"] = PackageState.Absent;
            run.Engine.RelatedMsiPackages["MobileAccessSetup"] = RelatedOperation.MajorUpgrade;

            run.RunSilently();

            Assert.Equal(RequestState.Present, run.Engine.PlannedStates["MobileAccessSetup"]);
            Assert.True(run.Model.Packages.Single(p => p.Id == "MobileAccessSetup").IsInstalledOrUpgrading());
        }

        [Fact]
        public void OldBundleRemovedByANewerOneLeavesItsPackages()
        {
            var run = new EngineRun(LaunchAction.Uninstall, Display.None, "MobileAccessSetup");
            run.Engine.DetectedStates["MobileAccessSetup"] = PackageState.Present;
            run.Engine.RelatedBundleOperation = RelatedOperation.Downgrade;

            run.RunSilently();

            Assert.True(BootstrapperUtil.IsUpgrading(run.Model.Bundle));
            Assert.Equal(RequestState.None, run.Engine.PlannedStates["MobileAccessSetup"]);
        }

        [Fact]
        public void RepairRepairsOnlyTheCorePackage()
        {
            var run = new EngineRun(LaunchAction.Repair, Display.None, "CredentialManagementSetup");
            run.Engine.DetectedStates["CredentialManagementSetup"] = PackageState.Present;

            run.RunSilently();

            Assert.Equal(RequestState.Repair, run.Engine.PlannedStates["CredentialManagementSetup"]);
            Assert.Equal(RequestState.None, run.Engine.PlannedStates["NetFx48Web"]);
        }

        [Fact]
        public void UninstallRemovesTheCorePackageButNotThePermanentOne()
        {
            var run = new EngineRun(LaunchAction.Uninstall, Display.None, "ImportExportSetup");
            run.Engine.DetectedStates["ImportExportSetup"] = PackageState.Present;

            run.RunSilently();

            Assert.Equal(RequestState.Absent, run.Engine.PlannedStates["ImportExportSetup"]);
            Assert.Equal(RequestState.None, run.Engine.PlannedStates["NetFx48Web"]);
        }

        [Fact]
        public void NothingIsUninstalledWhenTheCorePackageIsNotInstalled()
        {
            var run = new EngineRun(LaunchAction.Uninstall, Display.None, "PeripheralDeviceAddonHardwareSetup");
            run.Engine.DetectedStates["PeripheralDeviceAddonHardwareSetup"] = PackageState.Absent;

            run.RunSilently();

            Assert.All(run.Engine.PlannedStates.Values, state => Assert.Equal(RequestState.None, state));
        }

        [Fact]
        public void FailedApplyIsHandedToTheEngineAsExitCode()
        {
            var run = new EngineRun(LaunchAction.Install, Display.None, "MobileAccessSetup");
            run.Engine.DetectedStates["MobileAccessSetup"] = PackageState.Absent;
            run.Engine.ApplyStatus = unchecked((int)0x80070643);

            run.RunSilently();

            Assert.Equal(unchecked((int)0x80070643), run.Engine.ExitCode);
        }

        [Fact]
        public void SilentRunQuitsWithTheCodeOfAFailedDetect()
        {
            var run = new EngineRun(LaunchAction.Install, Display.None, "MobileAccessSetup");
            run.Engine.DetectStatus = unchecked((int)0x80070005);

            run.RunSilently();

            Assert.Equal(unchecked((int)0x80070005), run.Engine.ExitCode);
            Assert.False(run.Engine.Applied);
        }

        [Fact]
        public void FullUiWaitsForTheWizardAfterDetect()
        {
            var run = new EngineRun(LaunchAction.Install, Display.Full, "MobileAccessSetup");
            run.Engine.DetectedStates["MobileAccessSetup"] = PackageState.Absent;

            run.Detect();

            Assert.Null(run.Engine.PlannedAction);
            Assert.Equal(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.RequestState.Present, run.Model.Packages.Single(p => p.Id == "MobileAccessSetup").RequestState);
        }
    }
}
