namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.PIM;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// The products' taxonomies, keyed by product name (CTN): read from the imported product
    /// catalogue ("Taxonomy" items, one per language, each a serialized aspect sequence) and
    /// completed by the manual taxonomies of products the catalogue does not hold.
    /// </summary>
    public class TaxonomyProvider : ITaxonomyProvider
    {
        private const string TaxonomyProperty = "Taxonomy";

        private readonly IProductInfoProvider _productInfoProvider;
        private readonly IManualTaxonomyProvider _manualTaxonomyProvider;
        private readonly ISerializer _serializer;
        private IDictionary<string, TaxonomyItem> _items;

        public TaxonomyProvider(IProductInfoProvider productInfoProvider, IManualTaxonomyProvider manualTaxonomyProvider, ISerializer serializer)
        {
            _productInfoProvider = productInfoProvider;
            _manualTaxonomyProvider = manualTaxonomyProvider;
            _serializer = serializer;
        }

        public IDictionary<string, TaxonomyItem> Items => _items ?? (_items = Load());

        /// <summary>
        /// A product with a taxonomy of its own keeps it, even where another step (a mirrored
        /// product) gave it a copy of someone else's.
        /// </summary>
        public void TryOverrideTaxonomy(ProductInfo product)
        {
            ArgumentChecker.ThrowIfNullFast(product);
            if (product.Model?.Name != null && Items.TryGetValue(product.Model.Name, out var own) && product.Taxonomy != own)
            {
                product.Taxonomy = own.Copy();
            }
        }

        private IDictionary<string, TaxonomyItem> Load()
        {
            var items = new Dictionary<string, TaxonomyItem>();
            foreach (var pimItem in _productInfoProvider.GetAllItems().Where(i => i.Property == TaxonomyProperty && !string.IsNullOrEmpty(i.Value)))
            {
                var language = pimItem.Aspects?.FirstOrDefault() ?? string.Empty;
                if (!items.TryGetValue(pimItem.Ctn, out var item))
                {
                    item = new TaxonomyItem();
                    items.Add(pimItem.Ctn, item);
                }

                var sequence = _serializer.Deserialize<PimTaxonomyAspect[]>(pimItem.Value) ?? new PimTaxonomyAspect[0];
                foreach (var pimAspect in sequence)
                {
                    var aspect = item.Aspects.FirstOrDefault(a => a.AspectId == pimAspect.AspectId);
                    if (aspect == null)
                    {
                        aspect = new TaxonomyAspect { AspectId = pimAspect.AspectId, ValueId = pimAspect.ValueId };
                        item.Aspects.Add(aspect);
                    }

                    aspect.AspectDisplays[language] = pimAspect.AspectDisplay;
                    aspect.ValueDisplays[language] = pimAspect.ValueDisplay;
                }
            }

            foreach (var manual in _manualTaxonomyProvider.ManualTaxonomies())
            {
                if (!items.ContainsKey(manual.Key))
                {
                    items.Add(manual.Key, manual.Value);
                }
            }

            return items;
        }
    }
}
