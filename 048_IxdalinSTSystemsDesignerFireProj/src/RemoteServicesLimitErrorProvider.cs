/*
 * Builds the error text shown when a product exceeds an interface limit.
 */
using JetBrains.Annotations;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    internal class RemoteServicesLimitErrorProvider : ICustomInterfaceErrorMessageProvider
    {
        private readonly IModelHelper _helper;

        private readonly IProductNameHander _productNameHandler;

        public RemoteServicesLimitErrorProvider(IModelHelper helper, IProductNameHander productNameHandler)
        {
            this._helper = helper;
            this._productNameHandler = productNameHandler;
        }

        public string GetMessage([NotNull] Node node, [NotNull] InterfaceInfo interfaceInfo)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            var productName = this._productNameHandler.GetFullName(node);
            // The capacity is taken from the backward interface's Multiplicity, not from the
            // interface that was passed in.
            var backwardInterface = this._helper.GetBackwardInterface(interfaceInfo);
            var multiplicity = backwardInterface.Multiplicity;
            // The product's full name and that multiplicity fill the LimitProductErrorMsg
            // resource, in that order.
            return string.Format(Resources.LimitProductErrorMsg, productName, multiplicity);
        }
    }
}
