using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// A related bundle or MSI product reported by the engine during detect, with the operation
    /// the engine would perform on it.
    /// </summary>
    public class RelatedBundle
    {
        public string ProductCode { get; set; }

        public System.Version Version { get; set; }

        public RelatedOperation Operation { get; set; }
    }
}
