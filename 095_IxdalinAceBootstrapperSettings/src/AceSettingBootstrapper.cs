/*
 * Serves as the WiX bootstrapper application named by the assembly attribute: the constructor sets
 * the title and an install specification with one unskippable core package, and Run logs a verbose
 * entry before handing control to the base class.
 */
using Ixdalin.Ace.Bootstrapper.Common;
using Ixdalin.Ace.Bootstrapper.Common.Models;

[assembly: Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication(typeof(Ixdalin.Ace.Bootstrapper.Settings.AceSettingBootstrapper))]

namespace Ixdalin.Ace.Bootstrapper.Settings {
    public class AceSettingBootstrapper : AceBootstrapper {
        public AceSettingBootstrapper() : base() {
            Title = "Ixdalin Access Import/Export";

            var builder = new InstallSpecificationBuilder()
                .WithCorePackageIds(new[] { "ImportExportSetup" })                  // Install ImportExportSetup
                .WithUnskippableCorePackages();                                     // Install ImportExportSetup automatically

            // The specification is built once here and exposed through the get-only override, so
            // the base class always reads this same object.
            InstallSpecification = builder.AsInstallSpecification();
        }

        protected override InstallSpecification InstallSpecification { get; }

        protected override void Run() {
            Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Verbose, $"Launching custom AceSettingBootstrapper UX");
            base.Run();
        }
    }
}
