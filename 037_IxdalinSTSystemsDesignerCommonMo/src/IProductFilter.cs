/*
 * Narrows a product list for a parent and its interfaces, with flags for parent dependence and for
 * skipping the selector check, and provides an IProductSelector for a list.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IProductFilter
    {
        List<ProductInfo> Filter(Node parent, List<ProductInfo> products, InterfaceInfo[] interfacesInfo, bool parentDependent, bool skipSelectorCheck);

        IProductSelector GetSelector(List<ProductInfo> products);
    }
}
