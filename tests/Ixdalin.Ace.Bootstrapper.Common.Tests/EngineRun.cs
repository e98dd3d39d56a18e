using System;
using System.Threading;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Tests
{
    /// <summary>
    /// Runs the bootstrapper model against the fake engine the way AceBootstrapper.Run does
    /// (AceBootstrapper itself needs WPF, which Mono lacks).
    /// </summary>
    internal sealed class EngineRun
    {
        public EngineRun(LaunchAction action, Display display, params string[] corePackageIds)
        {
            Engine.DetectedStates["NetFx48Web"] = PackageState.Present;
            Engine.Attach(Host, action, display);
            var spec = new InstallSpecificationBuilder()
                .WithCorePackageIds(corePackageIds)
                .WithUnskippableCorePackages()
                .AsInstallSpecification();
            Model = new BootstrapperModel(Host, new DefaultInstallStrategy(spec), new DefaultBundleProvider());
            Model.PhaseChanged += (sender, args) =>
            {
                if (Model.CurrentPhase == BootstrapperApplicationModel.Phase.Plan)
                {
                    _planned.Set();
                }
                else if (Model.CurrentPhase == BootstrapperApplicationModel.Phase.Done)
                {
                    _done.Set();
                }
            };
        }

        private readonly ManualResetEventSlim _done = new ManualResetEventSlim();
        private readonly ManualResetEventSlim _planned = new ManualResetEventSlim();

        public FakeEngine Engine { get; } = new FakeEngine();

        public Host Host { get; } = new Host();

        public BootstrapperModel Model { get; }

        /// <summary>
        /// Silent run: command line, detect, plan, apply, quit once the model is done.
        /// </summary>
        public EngineRun RunSilently(params string[] commandLineArgs)
        {
            Model.ApplyCommandLineArguments(commandLineArgs);
            Model.Initialize();
            Model.StartDetectPhase();
            if (!_done.Wait(TimeSpan.FromSeconds(10)))
            {
                throw new TimeoutException(string.Join(Environment.NewLine, Engine.LogLines));
            }

            Model.Quit();
            return this;
        }

        /// <summary>
        /// Full UI run up to the end of detect, where the wizard takes over.
        /// </summary>
        public EngineRun Detect()
        {
            Model.Initialize();
            Model.StartDetectPhase();
            if (!_planned.Wait(TimeSpan.FromSeconds(10)))
            {
                throw new TimeoutException(string.Join(Environment.NewLine, Engine.LogLines));
            }

            return this;
        }
    }

    internal sealed class Host : BootstrapperApplication
    {
        protected override void Run()
        {
        }
    }
}
