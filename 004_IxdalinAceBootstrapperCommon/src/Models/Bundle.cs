using System.Collections.Generic;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    /// <summary>
    /// Describes all things from bundle to install, like product codes, packages and names
    /// </summary>
    public class Bundle
    {
        public string ProductCode { get; set; }
        public string UpgradeCode { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Read-only list so callers cannot add or remove packages through this property.
        /// </summary>
        public IReadOnlyList<Package> Packages { get; set; }
        public bool PerMachine { get; set; }
        public string LogVariable { get; set; }
        public RelatedBundle RelatedBundle { get; set; }
    }
}
