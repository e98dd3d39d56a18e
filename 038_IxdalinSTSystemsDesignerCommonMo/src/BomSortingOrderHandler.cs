/*
 * Reads the node's "BOMSortingOrder" product attribute as an integer through the property-getter
 * interface and returns whatever value the attribute lookup writes into its out parameter, boxed
 * as an object.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class BomSortingOrderHandler:IPropertyGetter
    {
        public object GetValue(Node node, PropertyDefinition propertyDefinition)
        {

            ArgumentChecker.ThrowIfNullFast(node);
            var intAtt = node.RuntimeContext.Helper.GetAttributeId("BOMSortingOrder");

            int result;
            node.ProductInfo.Attributes.TryGet(intAtt,out result);
            return result;

        }
    }
}
