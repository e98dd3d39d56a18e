using System;
using System.Globalization;
using System.IO;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.TextResources;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Tests
{
    /// <summary>
    /// The installer's jobs from detect to the last page, through the view model and the engine
    /// controller. One collection: the runs share the install-path registry key.
    /// </summary>
    [Collection("Installer")]
    public class InstallerJobTests
    {
        [Fact]
        public void InstallWalksLanguageEulaLocationAndWritesTheAppConfig()
        {
            using (var run = new InstallerRun(registered: false))
            {
                var vm = run.ViewModel;
                Assert.IsType<SelectLanguageStage>(vm.CurrentStage);
                Assert.False(vm.IsRecommendedOs);
                vm.SelectedLanguage = vm.SupportedLanguages.Find(l => l.Code == "de");
                vm.NextCommand.Execute(null);
                Assert.IsType<AcceptEulaStage>(vm.CurrentStage);

                vm.NextCommand.Execute(null);
                Assert.IsType<AcceptEulaStage>(vm.CurrentStage);
                Assert.Equal(Resources.EulaNotAcceptedExceptionMessage, vm.Message);

                vm.IsEulaAccepted = true;
                vm.NextCommand.Execute(null);
                Assert.IsType<BrowseInstallLocationStage>(vm.CurrentStage);
                vm.InstallLocation = run.Folder;
                vm.InstallCommand.Execute(null);
                run.WaitFor<ActionCompletedStage>();

                Assert.Equal(LaunchAction.Install, run.Engine.PlannedAction);
                Assert.Equal(run.Folder, run.Engine.Variables["InstallPathVariable"]);
                Assert.Equal(100, vm.Progress);
                Assert.Equal(FakeEngine.PackageId, vm.CurrentPackage);
                Assert.Equal("de", AppConfigHelper.GetPropertyValue(run.ConfigPath, "Language"));
                Assert.Equal("https://shipped.example", AppConfigHelper.GetPropertyValue(run.ConfigPath, "ServerURL"));
                var marker = (string)AppConfigHelper.GetPropertyValue(run.ConfigPath, "InstallationMarker");
                var date = new CryptographyProvider().Decrypt(marker, new SystemInformationProvider().ComputerSignature);
                Assert.True(DateTime.Now - DateTime.Parse(date, CultureInfo.InvariantCulture) < TimeSpan.FromMinutes(1));
            }
        }

        [Fact]
        public void FinishAfterInstallStartsTheApplicationFromTheInstallFolder()
        {
            using (var run = new InstallerRun())
            {
                var vm = run.ViewModel;
                vm.NextCommand.Execute(null);
                vm.IsEulaAccepted = true;
                vm.NextCommand.Execute(null);
                vm.InstallLocation = run.Folder;
                vm.InstallCommand.Execute(null);
                run.WaitFor<ActionCompletedStage>();
                var started = Path.Combine(run.Folder, "started");
                File.WriteAllText(Path.Combine(run.Folder, "launch.sh"), "#!/bin/sh\ntouch started\n");
                System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(run.Folder, "launch.sh")).WaitForExit();

                vm.FinishCommand.Execute(null);

                Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(started), TimeSpan.FromSeconds(10)));
            }
        }

        [Fact]
        public void SilentInstallRunsFromDetectToQuitWithoutAWindow()
        {
            using (var run = new InstallerRun(registered: true))
            {
                var engine = new FakeEngine();
                engine.Executing = folder => File.WriteAllText(Path.Combine(folder, "appsettings.json"), InstallerRun.ShippedConfig);
                var bootstrapper = new InstallerUIBootstrapper();
                engine.Attach(bootstrapper, LaunchAction.Install, Display.None);

                ((IBootstrapperApplication)bootstrapper).OnStartup();

                Assert.True(System.Threading.SpinWait.SpinUntil(() => engine.ExitCode.HasValue, TimeSpan.FromSeconds(10)), string.Join("\n", engine.LogLines));
                Assert.Equal(LaunchAction.Install, engine.PlannedAction);
                Assert.Equal(run.Folder, engine.Variables["InstallPathVariable"]);
                Assert.True(File.Exists(run.ConfigPath));
            }
        }

        [Theory]
        [InlineData(-1, 0)]
        [InlineData(0, -1)]
        public void FailedSilentInstallQuitsWithTheFailureStatus(int planStatus, int applyStatus)
        {
            using (new InstallerRun(registered: true))
            {
                var engine = new FakeEngine { PlanStatus = planStatus, ApplyStatus = applyStatus };
                var bootstrapper = new InstallerUIBootstrapper();
                engine.Attach(bootstrapper, LaunchAction.Install, Display.None);

                ((IBootstrapperApplication)bootstrapper).OnStartup();

                Assert.True(System.Threading.SpinWait.SpinUntil(() => engine.ExitCode.HasValue, TimeSpan.FromSeconds(10)), string.Join("\n", engine.LogLines));
                Assert.Equal(-1, engine.ExitCode);
            }
        }

        [Fact]
        public void UpgradeKeepsTheServerAndTheInstallationMarkerOfTheInstalledVersion()
        {
            using (var run = new InstallerRun(related: RelatedOperation.MajorUpgrade))
            {
                File.WriteAllText(run.ConfigPath, "{\"ServerURL\":\"https://customer.example\",\"InstallationMarker\":\"old-marker\"}");
                var vm = run.ViewModel;
                Assert.IsType<UpgradingStage>(vm.CurrentStage);
                Assert.Equal(run.Folder, vm.InstallLocation);

                vm.InstallCommand.Execute(null);
                run.WaitFor<ActionCompletedStage>();

                Assert.Equal(WizardActions.Upgrade, vm.WizardAction);
                Assert.Equal("https://customer.example", AppConfigHelper.GetPropertyValue(run.ConfigPath, "ServerURL"));
                Assert.Equal("old-marker", AppConfigHelper.GetPropertyValue(run.ConfigPath, "InstallationMarker"));
                Assert.Equal("en", AppConfigHelper.GetPropertyValue(run.ConfigPath, "Language"));
            }
        }

        [Fact]
        public void DowngradeIsADeadEnd()
        {
            using (var run = new InstallerRun(related: RelatedOperation.Downgrade))
            {
                Assert.IsType<DowngradingStage>(run.ViewModel.CurrentStage);
                Assert.False(run.ViewModel.InstallCommand.CanExecute(null));
                Assert.Null(run.Engine.PlannedAction);
            }
        }

        [Theory]
        [InlineData(WizardActions.Uninstall, LaunchAction.Uninstall)]
        [InlineData(WizardActions.Repair, LaunchAction.Repair)]
        public void MaintenanceOfTheInstalledProductUsesItsRegisteredLocation(WizardActions action, LaunchAction planned)
        {
            using (var run = new InstallerRun(installed: true))
            {
                var vm = run.ViewModel;
                Assert.IsType<UninstallRepairStage>(vm.CurrentStage);
                (action == WizardActions.Uninstall ? vm.UninstallCommand : vm.RepairCommand).Execute(null);
                run.WaitFor<ActionCompletedStage>();

                Assert.Equal(planned, run.Engine.PlannedAction);
                Assert.Equal(run.Folder, run.Engine.Variables["InstallPathVariable"]);
                Assert.Equal(action, vm.WizardAction);
                Assert.Equal(InstallerRun.ShippedConfig, File.ReadAllText(run.ConfigPath));
            }
        }

        [Fact]
        public void MaintenanceWithoutTheRegisteredLocationEndsOnTheErrorPage()
        {
            using (var run = new InstallerRun(installed: true, registered: false))
            {
                run.ViewModel.UninstallCommand.Execute(null);

                Assert.IsType<ErrorStage>(run.ViewModel.CurrentStage);
                Assert.Null(run.Engine.PlannedAction);
            }
        }

        [Fact]
        public void CancelDuringExecutionIsPassedToTheEngineAndShowsTheCancelledPage()
        {
            using (var run = new InstallerRun(installed: true))
            {
                var vm = run.ViewModel;
                vm.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(vm.CurrentPackage))
                    {
                        vm.CancelCommand.Execute(null);
                    }
                };
                vm.RepairCommand.Execute(null);
                run.WaitFor<ActionCancelledStage>();

                Assert.False(File.Exists(run.ConfigPath));
            }
        }

        [Fact]
        public void CancelWithNothingRunningShowsTheCancelledPageAtOnce()
        {
            using (var run = new InstallerRun())
            {
                run.ViewModel.CancelCommand.Execute(null);

                Assert.IsType<ActionCancelledStage>(run.ViewModel.CurrentStage);
                Assert.Null(run.Engine.PlannedAction);
            }
        }

        [Theory]
        [InlineData(-1, 0, "Planning completed with errors.")]
        [InlineData(0, -1, "Apply completed with errors")]
        public void FailedPlanOrApplyShowsTheErrorPage(int planStatus, int applyStatus, string message)
        {
            using (var run = new InstallerRun(installed: true))
            {
                run.Engine.PlanStatus = planStatus;
                run.Engine.ApplyStatus = applyStatus;
                run.ViewModel.RepairCommand.Execute(null);
                run.WaitFor<ErrorStage>();

                Assert.Equal(message, run.ViewModel.Message);
            }
        }

        [Fact]
        public void InstallWithoutTheShippedConfigurationShowsTheErrorPage()
        {
            using (var run = new InstallerRun())
            {
                run.Engine.Executing = folder => { };
                var vm = run.ViewModel;
                vm.NextCommand.Execute(null);
                vm.IsEulaAccepted = true;
                vm.NextCommand.Execute(null);
                vm.InstallLocation = run.Folder;
                vm.InstallCommand.Execute(null);
                run.WaitFor<ErrorStage>();

                Assert.Contains(typeof(FileNotFoundException).FullName, vm.Message);
            }
        }

        [Fact]
        public void EmptyInstallLocationIsRefused()
        {
            using (var run = new InstallerRun())
            {
                var vm = run.ViewModel;
                vm.NextCommand.Execute(null);
                vm.IsEulaAccepted = true;
                vm.NextCommand.Execute(null);
                vm.InstallLocation = string.Empty;
                vm.InstallCommand.Execute(null);

                Assert.IsType<BrowseInstallLocationStage>(vm.CurrentStage);
                Assert.Equal(Resources.InstallLocationNotSetExceptionMessage, vm.Message);
                Assert.Null(run.Engine.PlannedAction);
            }
        }

        [Fact]
        public void ProgressSumsCachingAndExecutingOverThePhasesAndNeverGoesBack()
        {
            using (var run = new InstallerRun(installed: true))
            {
                var seen = new System.Collections.Concurrent.ConcurrentQueue<int>();
                run.Controller.ActionProgressChanged += (s, e) => seen.Enqueue(e.Value);
                run.ViewModel.RepairCommand.Execute(null);
                run.WaitFor<ActionCompletedStage>();

                Assert.Equal(new[] { 0, 50, 70, 100, 100 }, seen.ToArray());
            }
        }

        [Theory]
        [InlineData("528040", false, true)]
        [InlineData("378389", false, true)]
        [InlineData("378389", true, false)]
        public void DotNetCheckElevatesOnlyWhenTheFrameworkIsTooOld(string release, bool elevationFails, bool expected)
        {
            using (var run = new InstallerRun())
            {
                run.Engine.Variables["NETFRAMEWORK45"] = release;
                run.Engine.ElevationFails = elevationFails;

                Assert.Equal(expected, run.Controller.ElevateRights());
                Assert.Equal(release == "378389" && !elevationFails, run.Engine.Variables.ContainsKey("WixBundleElevated"));
            }
        }
    }

    [Collection("Installer")]
    public class TextResourcesDataTests
    {
        [Theory]
        [InlineData("de-AT", "de")]
        [InlineData("ja-JP", "en")]
        public void SystemLanguageSelectsTheSupportedLanguageByPrefixElseEnglish(string systemLanguage, string expected)
        {
            var texts = new TextResourcesData(systemLanguage);

            Assert.Equal(expected, texts.DefaultCulture.Code);
            Assert.Equal(expected, Resources.Culture.Name);
            Assert.Equal("Next", texts["Next"]);
            Assert.Null(texts["NoSuchKey"]);
        }
    }
}
