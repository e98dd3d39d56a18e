/*
 * Declares a lookup of possible products for a node and interface. Products come back through an
 * out parameter beside a bool result, and the parent and ignorePortfolio arguments are optional.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    public interface IPropertyDependentHandler
    {
        bool GetPossibleProducts(Node node, InterfaceInfo i, out IEnumerable<ProductInfo> result, Node parent = null, bool ignorePortfolio = false);
    }
}
