/*
 * Picks one product for a parent from the candidates and interfaces, and exposes an OverrideFilter
 * flag.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IProductSelector
    {
        bool OverrideFilter { get; }

        ProductInfo SelectProduct(Node parent, IEnumerable<ProductInfo> products, InterfaceInfo[] interfacesInfo);
    }
}
