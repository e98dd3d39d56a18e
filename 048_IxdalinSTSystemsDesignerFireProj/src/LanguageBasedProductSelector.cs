namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;

    #endregion

    /// <summary>
    /// The LanguageBasedProductSelector
    /// </summary>
    internal class LanguageBasedProductSelector : IProductSelector
    {
        #region Fields

        private readonly int _prefferedSelectorAttributeId;

        private readonly IProductFilter _productFilter;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageBasedProductSelector"/> class.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="productFilter">The product filter.</param>
        public LanguageBasedProductSelector(IModelHelper helper, IProductFilter productFilter)
        {
            this._prefferedSelectorAttributeId = helper.GetAttributeId("PrefferedProductSelector");
            this._productFilter = productFilter;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns a value indicating whether the product selector overrides the filtering of products.
        /// </summary>
        public bool OverrideFilter => true;

        #endregion

        #region Methods

        /// <summary>
        /// Selects the product.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="products">The products.</param>
        /// <param name="interfacesInfo">The interfaces information.</param>
        /// <returns>
        /// Selected product.
        /// </returns>
        public ProductInfo SelectProduct(
            Node parent,
            IEnumerable<ProductInfo> products,
            InterfaceInfo[] interfacesInfo)
        {
            if (parent != null)
            {
                // Filtering runs only when a parent exists, because the filter needs the parent
                // node for its checks.
                List<ProductInfo> filteredProducts = this._productFilter.Filter(parent, products.ToList(), interfacesInfo, true, true);

                string panelLanguage = parent.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelLanguageProperty);

                // Prefers the first filtered product whose language list contains the panel
                // language; if none matches, falls back to the first filtered product, and returns
                // null when the filter leaves nothing.
                return filteredProducts.FirstOrDefault(p => this.GetProductLanguages(p).Contains(panelLanguage)) ?? filteredProducts.FirstOrDefault();
            }

            // Without a parent there is nothing to filter against or read a language from, so the
            // first candidate is taken unfiltered.
            return products.FirstOrDefault();
        }

        /// <summary>
        /// Gets the product languages.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns></returns>
        private List<string> GetProductLanguages(ProductInfo product)
        {
            var languages = new List<string>();
            // Products lacking the attribute get an empty list and so never match a panel
            // language.
            if (product.Attributes.TryGet(this._prefferedSelectorAttributeId, out string prefferedProductSelector))
            {
                // Only the text from the first '(' onward is used. For example, "Module (EN,DE)"
                // yields "EN" and "DE". Values without '(' yield a single empty entry, and spaces
                // after commas are kept.
                string subString = prefferedProductSelector.Contains('(') ? prefferedProductSelector.Substring(prefferedProductSelector.IndexOf('(')) : "";
                languages.AddRange(subString.Replace("(", "").Replace(")", "").Split(','));
            }

            return languages;
        }
        #endregion
    }
}
