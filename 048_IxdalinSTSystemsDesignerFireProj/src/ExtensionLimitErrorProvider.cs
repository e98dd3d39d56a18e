/*
 * Builds the error text shown when a product limit on an interface is reached. It combines the
 * node's category name with the multiplicity of the backward interface of the given interface.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    using Resources = Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources.Resources;

    /// <summary>
    /// Provides custom error messages to view controller
    /// </summary>
    internal class ExtensionLimitErrorProvider : ICustomErrorMessageProvider
    {
        private readonly IModelHelper _helper;

        private readonly IProductNameHander _productNameHandler;

        public ExtensionLimitErrorProvider(IModelHelper helper, IProductNameHander productNameHandler)
        {
            this._helper = helper;
            this._productNameHandler = productNameHandler;
        }

        /// <summary>
        /// Gets the Error Message
        /// </summary>
        public string GetMessage(Node node, InterfaceInfo interfaceInfo)
        {
            node.ThrowIfNullFast();

            interfaceInfo.ThrowIfNullFast();

            var parentName = this._productNameHandler.GetCategoryName(node);

            // The multiplicity shown comes from the backward counterpart of the interface, not
            // from the interface passed in.
            var forwardInterface = this._helper.GetBackwardInterface(interfaceInfo);

            var multiplicity = forwardInterface.Multiplicity;

            return string.Format(Resources.LimitProductErrorMsg, parentName, multiplicity);
        }

        /// <summary>
        /// Property-based errors get no custom message from this provider; returning null supplies
        /// none.
        /// </summary>
        public string GetMessage(Node node, string propertyId)
        {
            return null;
        }
    }
}
