/*
 * Builds the error text for a connection limit on a linear beam detector interface, walking up
 * from the connected node to its interface and then to its owning product. The two subclasses
 * differ only in the second taxonomy aspect used to name that product.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Names the product by Category plus Characteristics.
    /// </summary>
    internal class FlmRhvLimitErrorProvider : LinearBeamDetectorInterfaceLimitErrorProvider
    {
        public FlmRhvLimitErrorProvider(IModelHelper helper, IProductNameHander productNameHandler)
            : base(helper, productNameHandler, "Characteristics")
        {
        }
    }

    /// <summary>
    /// Names the product by Category plus DeviceType.
    /// </summary>
    internal class Flm4ConLimitErrorProvider : LinearBeamDetectorInterfaceLimitErrorProvider
    {
        public Flm4ConLimitErrorProvider(IModelHelper helper, IProductNameHander productNameHandler)
            : base(helper, productNameHandler, "DeviceType")
        {
        }
    }

    internal class LinearBeamDetectorInterfaceLimitErrorProvider : ICustomInterfaceErrorMessageProvider
    {
        private readonly IModelHelper _helper;
        /// <summary>
        /// Aspect passed after Category when naming the grandparent product node.
        /// </summary>
        private readonly string _taxonomyAspect;
        private readonly IProductNameHander _productNameHandler;

        public LinearBeamDetectorInterfaceLimitErrorProvider(IModelHelper helper, IProductNameHander productNameHandler,
            string taxonomyAspect)
        {
            _helper = helper;
            _taxonomyAspect = taxonomyAspect;
            _productNameHandler = productNameHandler;
        }

        public string GetMessage(Node node, InterfaceInfo interfaceInfo)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            // The node's parent is the interface node, and that node's parent is the product, so
            // the node must sit two levels below a product.
            var interfaceNode = _helper.GetParent(node);
            var productNode = _helper.GetParent(interfaceNode);
            var name = _productNameHandler.GetNameByAspects(node, "DeviceType");
            var products = _productNameHandler.GetNameByAspects(productNode, "Category", _taxonomyAspect);
            // The reported maximum is the multiplicity that the interface node's product info
            // lists under the given interface Id.
            var maximumConnections = interfaceNode.ProductInfo.Interfaces[interfaceInfo.Id].Multiplicity;
            // Arguments fill placeholders in order: product name {0}, maximum {1}, node name {2}.
            return string.Format(TextResources.Resources.LinearBeamDetectorToInputLimitError, products,
                maximumConnections, name);
        }
    }
}
