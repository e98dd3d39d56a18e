/*
 * Holds the result of translating distribution input: values for the system root and the ordered
 * products to place. Reset calls Reset on each product so the same configuration can be
 * distributed again.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Distribution
{
    internal class DistributionConfiguration
    {
        public DistributionConfiguration()
        {
            SystemProperties = new Dictionary<string, object>();
            Products = new List<DistributionProduct>();
        }

        public Dictionary<string, object> SystemProperties { get; }

        public List<DistributionProduct> Products { get; set; }

        public void Reset()
        {
            foreach(var product in Products)
            {
                product.Reset();
            }
        }
    }
}
