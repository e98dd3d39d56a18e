/*
 * Product selector that never overrides filtering and takes the first candidate, ignoring parent
 * and interfaces; an empty sequence yields the default value.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class DefaultProductSelector : IProductSelector
    {
        public bool OverrideFilter => false;

        public ProductInfo SelectProduct(Node parent, IEnumerable<ProductInfo> products, InterfaceInfo[] interfacesInfo)
        {
            return products.FirstOrDefault();
        }
    }
}
