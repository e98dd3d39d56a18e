/*
 * Registers this class with the WiX engine through the assembly attribute as the server's
 * bootstrapper application, giving it a window title and an install specification with one core
 * package. Run writes a verbose log line and then hands over to the base class.
 */
using Ixdalin.Ace.Bootstrapper.Common;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Collections.Generic;

[assembly: Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication(typeof(Ixdalin.Ace.Bootstrapper.Server.AceServerBootstrapper))]

namespace Ixdalin.Ace.Bootstrapper.Server
{
    public class AceServerBootstrapper : AceBootstrapper
    {
        public AceServerBootstrapper () : base()
        {

            this.Title = "Credential Management Server";
            var builder = new InstallSpecificationBuilder()
                .WithCorePackageIds(new List<string>()
                {
                    "CredentialManagementSetup"
                })
                // These packages must be installed as part of the user journey (can't be skipped)
                .WithUnskippableCorePackages();

            InstallSpecification = builder.AsInstallSpecification();

        }

        /// <summary>
        /// A get-only auto-property can be assigned only in the constructor, so this specification
        /// is fixed once construction ends.
        /// </summary>
        protected override InstallSpecification InstallSpecification { get; }

        protected override void Run()
        {
            Engine.Log(LogLevel.Verbose, "Launching custom AceServerBootstrapper UX");
            base.Run();
        }

    }

}
