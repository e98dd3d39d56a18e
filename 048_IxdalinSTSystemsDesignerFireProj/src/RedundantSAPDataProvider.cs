namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.PIM;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Class is used to provide SAP data for redundant keypad for 2100.
    /// </summary>
    /// <seealso cref="ISAPDataProvider" />
    public class RedundantSAPDataProvider : ISAPDataProvider
    {
        private readonly IProductInfoProvider _pim;
        private readonly ILanguageService _languageService;
        private readonly IProductNameHander _productNameHander;

        /// <summary>
        /// Initializes a new instance of the <see cref="RedundantSAPDataProvider"/> class.
        /// </summary>
        /// <param name="languageService">The language service.</param>
        /// <param name="productNameHander">The product name handler.</param>
        /// <param name="pim">The Pim.</param>
        public RedundantSAPDataProvider(ILanguageService languageService, IProductNameHander productNameHander, IProductInfoProvider pim)
        {
            _languageService = languageService;
            _productNameHander = productNameHander;
            _pim = pim;
        }

        /// <summary>
        /// Gets the SAP data.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="languageCode">The language code.</param>
        /// <returns>A <see cref="SAPItem" />.</returns>
        public SAPItem Get(Node node, string languageCode)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // For a redundant panel system the order description is the product brief name instead
            // of the catalogue description.
            var isRedundant = PanelRedundancyHelper.IsRedundant(GetPanelSystem(node));
            var number = _pim.GetProductProperty(node.ProductInfo.Ctn, "SAPNumber", null);
            var description = _pim.GetProductPropertiesWithLanguage(node.ProductInfo.Ctn, languageCode).FirstOrDefault(i => i.Property == "SAPMatDescription");

            var sap = new SAPItem()
            {
                Number = number?.Value ?? string.Empty,
                Description = isRedundant ? _productNameHander.GetBriefName(node, languageCode) : description?.Value ?? string.Empty,
            };

            return sap;
        }

        private Node GetPanelSystem(Node node)
        {
            var panel = node;
            // Walks up the tree until the node whose model is _PanelSystem; the node must sit
            // below one, because the loop has no other stop.
            while (panel.ProductInfo.Model.Name != "_PanelSystem")
            {
                panel = panel.RuntimeContext.Helper.GetParent(panel);
            }

            return panel;
        }
    }
}
