using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// A package of the bundle: its data from BootstrapperApplicationData.xml, the state the
    /// engine detected and the state requested for the plan.
    /// </summary>
    public class Package
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }

        public bool IsPermanent { get; set; }

        public PackageState PackageState { get; set; }

        public RequestState RequestState { get; set; }

        public RelatedBundle RelatedPackage { get; set; }

        public bool IsInstalled()
        {
            return PackageState == PackageState.Present;
        }

        /// <summary>
        /// True when the package is present or an older version of it is being upgraded.
        /// </summary>
        public bool IsInstalledOrUpgrading()
        {
            return IsInstalled()
                || RelatedPackage?.Operation == RelatedOperation.MajorUpgrade
                || RelatedPackage?.Operation == RelatedOperation.MinorUpdate;
        }
    }
}
