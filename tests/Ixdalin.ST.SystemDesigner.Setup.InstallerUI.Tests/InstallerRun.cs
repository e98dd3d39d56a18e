using System;
using System.IO;
using System.Threading;
using Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Stages;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI.Tests
{
    /// <summary>
    /// Starts the installer the way InstallerUIBootstrapper.Run does with a window (controller,
    /// view model, detect, wait for detect) against the fake engine, without the WPF window.
    /// Owns a temporary install folder and the install-path registry key of the installed product.
    /// </summary>
    internal sealed class InstallerRun : IDisposable
    {
        public const string ShippedConfig = "{\"Language\":\"en\",\"ServerURL\":\"https://shipped.example\",\"Unknown\":1}";
        private const string InstallPathKey = @"Software\Ixdalin\SystemsDesigner";

        public InstallerRun(bool installed = false, RelatedOperation? related = null, bool registered = true)
        {
            Folder = Path.Combine(Path.GetTempPath(), "sdinst-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            if (registered)
            {
                using (var key = Registry.CurrentUser.CreateSubKey(InstallPathKey))
                {
                    key.SetValue("InstallPath", Folder);
                }
            }

            Engine.Installed = installed;
            Engine.RelatedBundleOperation = related;
            Engine.Variables["LaunchTargetVariable"] = "launch.sh";
            // The package "installs" by shipping the application's configuration file.
            Engine.Executing = folder => File.WriteAllText(Path.Combine(folder, "appsettings.json"), ShippedConfig);
            Engine.Attach(Host, LaunchAction.Install, Display.Full);
            Controller = new EngineController(Host);
            ViewModel = new InstallerWindowViewModel(Controller, new UserInteraction());
            Host.Engine.Detect();
            ViewModel.WaitForDetectComplete();
        }

        public FakeEngine Engine { get; } = new FakeEngine();

        public Host Host { get; } = new Host();

        public EngineController Controller { get; }

        public InstallerWindowViewModel ViewModel { get; }

        public string Folder { get; }

        public string ConfigPath => Path.Combine(Folder, "appsettings.json");

        /// <summary>Waits until the engine's callbacks have moved the wizard to a stage of type T.</summary>
        public T WaitFor<T>() where T : IStage
        {
            if (!SpinWait.SpinUntil(() => ViewModel.CurrentStage is T, TimeSpan.FromSeconds(10)))
            {
                throw new TimeoutException(ViewModel.CurrentStage + Environment.NewLine + string.Join(Environment.NewLine, Engine.LogLines));
            }

            return (T)ViewModel.CurrentStage;
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(InstallPathKey, false);
            Directory.Delete(Folder, true);
        }
    }

    internal sealed class Host : BootstrapperApplication
    {
        protected override void Run()
        {
        }
    }
}
