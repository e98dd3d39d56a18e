using System;
using System.Linq;
using Ixdalin.Ace.Bootstrapper.Common.Exceptions;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace Ixdalin.Ace.Bootstrapper.Common.Tests
{
    public class InstallStrategyTests
    {
        private static (DefaultInstallStrategy Strategy, BootstrapperModel Model) Detect(InstallSpecification spec, params (string Id, PackageState State)[] packages)
        {
            var run = new EngineRun(LaunchAction.Install, Display.Full, "MobileAccessSetup");
            var strategy = new DefaultInstallStrategy(spec);
            var model = new BootstrapperModel(run.Host, strategy, new DefaultBundleProvider());
            foreach (var package in packages)
            {
                run.Engine.DetectedStates[package.Id] = package.State;
            }

            var planned = new System.Threading.ManualResetEventSlim();
            model.PhaseChanged += (s, e) => { if (model.CurrentPhase == BootstrapperApplicationModel.Phase.Plan) planned.Set(); };
            model.Initialize();
            model.StartDetectPhase();
            Assert.True(planned.Wait(TimeSpan.FromSeconds(10)));
            return (strategy, model);
        }

        private static Package Get(BootstrapperModel model, string id) => model.Packages.Single(p => p.Id == id);

        [Fact]
        public void PrerequisiteIsSkippedWhenNoDependentCanBeInstalled()
        {
            var spec = new InstallSpecificationBuilder()
                .WithCorePackageIds(new[] { "MobileAccessSetup" })
                .WithMandatoryPrerequisites("NetFx48Web", new[] { "MobileAccessSetup" })
                .AsInstallSpecification();
            var (strategy, model) = Detect(spec, ("NetFx48Web", PackageState.Absent), ("MobileAccessSetup", PackageState.Obsolete));

            Assert.Equal(PlannedState.Skip, strategy.GetDefaultPlan(LaunchAction.Install, Get(model, "NetFx48Web")));
        }

        [Fact]
        public void OptionalPrerequisiteOffersSkipButInstallsByDefault()
        {
            var spec = new InstallSpecificationBuilder()
                .WithCorePackageIds(new[] { "MobileAccessSetup" })
                .WithOptionalPrerequisites("NetFx48Web", new[] { "MobileAccessSetup" })
                .AsInstallSpecification();
            var (strategy, model) = Detect(spec, ("NetFx48Web", PackageState.Absent), ("MobileAccessSetup", PackageState.Absent));
            var prerequisite = Get(model, "NetFx48Web");

            Assert.Equal(new[] { PlannedState.Skip, PlannedState.Install }, strategy.GetPossiblePlanStates(LaunchAction.Install, prerequisite));
            Assert.Equal(PlannedState.Install, strategy.GetDefaultPlan(LaunchAction.Install, prerequisite));
        }

        [Fact]
        public void SkippableCorePackageMayBeSkipped()
        {
            var spec = new InstallSpecificationBuilder()
                .WithCorePackageIds(new[] { "MobileAccessSetup" })
                .WithSkippableCorePackages()
                .AsInstallSpecification();
            var (strategy, model) = Detect(spec, ("MobileAccessSetup", PackageState.Absent));

            Assert.Contains(PlannedState.Skip, strategy.GetPossiblePlanStates(LaunchAction.Install, Get(model, "MobileAccessSetup")));
        }

        [Fact]
        public void PresentPackageIsUpdatedAsRepair()
        {
            var spec = new InstallSpecificationBuilder().WithCorePackageIds(new[] { "MobileAccessSetup" }).AsInstallSpecification();
            var (strategy, model) = Detect(spec, ("MobileAccessSetup", PackageState.Present));
            var package = Get(model, "MobileAccessSetup");

            Assert.Equal(PlannedState.Update, strategy.GetDefaultPlan(LaunchAction.Install, package));
            Assert.Equal(RequestState.Repair, strategy.GetRequestState(PlannedState.Update, package));
        }

        [Fact]
        public void NothingIsPlannedBeforeThePlanPhase()
        {
            var strategy = new DefaultInstallStrategy(new InstallSpecificationBuilder().WithCorePackageIds(new[] { "A" }).AsInstallSpecification());

            Assert.Equal(PlannedState.Skip, strategy.GetDefaultPlan(LaunchAction.Install, new Package { Id = "A", PackageState = PackageState.Absent }));
        }

        [Fact]
        public void BundleWithoutPackagesIsRefused()
        {
            var run = new EngineRun(LaunchAction.Install, Display.None, "A");
            var model = new BootstrapperModel(run.Host, new DefaultInstallStrategy(new InstallSpecificationBuilder().AsInstallSpecification()), new EmptyBundleProvider());

            var error = Assert.Throws<AceBootstrapperException>(() => model.Initialize());
            Assert.Equal(AceBootstrapperErrorCode.BadPackage, error.ErrorCode);
            Assert.Equal("Bad package", error.Message);
        }

        [Fact]
        public void SpecificationRefusesOverlappingPackages()
        {
            Assert.Throws<InvalidOperationException>(() => new InstallSpecificationBuilder()
                .WithCorePackageIds(new[] { "A" })
                .WithOptionalPrerequisites("A", new[] { "B" })
                .AsInstallSpecification());
            Assert.Throws<InvalidOperationException>(() => new InstallSpecificationBuilder().WithCorePackageIds(new[] { "A", "A" }).AsInstallSpecification());
            Assert.Throws<ArgumentException>(() => new InstallSpecificationBuilder().WithMandatoryPrerequisites("A", new[] { "A" }));
        }

        private sealed class EmptyBundleProvider : IBundleProvider
        {
            public Bundle GetBundle() => new Bundle { Packages = Array.Empty<Package>() };
        }
    }
}
