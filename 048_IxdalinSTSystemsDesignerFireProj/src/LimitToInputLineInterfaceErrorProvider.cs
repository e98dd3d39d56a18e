namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

    /// <summary>
    /// The limit to input line interface error provider.
    /// </summary>
    /// <seealso cref="ICustomInterfaceErrorMessageProvider" />
    internal class LimitToInputLineInterfaceErrorProvider : ICustomInterfaceErrorMessageProvider
    {
        #region Fields

        private readonly IModelHelper _helper;

        private readonly IProductNameHander _productNameHandler;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LimitToInputLineInterfaceErrorProvider"/> class.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="productNameHandler">The product name handler.</param>
        public LimitToInputLineInterfaceErrorProvider(IModelHelper helper, IProductNameHander productNameHandler)
        {
            this._helper = helper;
            this._productNameHandler = productNameHandler;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="interfaceInfo">The interface information.</param>
        /// <returns>
        /// Error message.
        /// </returns>
        public string GetMessage(Node node, InterfaceInfo interfaceInfo)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);

            // The node is expected to sit under a loop, which itself sits under a loop module;
            // both parents are assumed non-null.
            Node parentLoop = this._helper.GetParent(node);
            Node loopModule = this._helper.GetParent(parentLoop);

            // The message names the module's category, not the device's own product.
            string productCategoryName = this._productNameHandler.GetNameByAspects(loopModule, "Category");
            // The limit is the multiplicity of the matching interface on the parent loop's
            // product; the interface id must exist there or the indexer fails.
            int productMaxElements = parentLoop.ProductInfo.Interfaces[interfaceInfo.Id].Multiplicity;

            return string.Format(
                TextResources.Resources.ElementLimitExceedPerInputError,
                productCategoryName,
                productMaxElements);
        }

        #endregion
    }
}
