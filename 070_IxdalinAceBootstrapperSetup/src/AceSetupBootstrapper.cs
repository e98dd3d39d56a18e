/*
 * Defines the WiX bootstrapper application named by the assembly attribute: its constructor sets a
 * title and a fixed install specification, and Run logs a verbose line before deferring to the
 * base class.
 */
using Ixdalin.Ace.Bootstrapper.Common;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

[assembly: Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication(typeof(Ixdalin.Ace.Bootstrapper.Setup.AceSetupBootstrapper))]

namespace Ixdalin.Ace.Bootstrapper.Setup
{
    public class AceSetupBootstrapper : AceBootstrapper
    {
        public AceSetupBootstrapper()
        {
            Title = "Ixdalin Mobile Access";

            var builder = new InstallSpecificationBuilder()
                .WithCorePackageIds(new[] { "MobileAccessSetup" })
                .WithUnskippableCorePackages();

            // The specification is stored in a get-only override, so it cannot change once
            // construction finishes.
            InstallSpecification = builder.AsInstallSpecification();
        }

        protected override InstallSpecification InstallSpecification { get; }

        protected override void Run()
        {
            Engine.Log(LogLevel.Verbose, $"Launching custom { nameof(AceSetupBootstrapper) } UX");

            base.Run();
        }
    }
}
