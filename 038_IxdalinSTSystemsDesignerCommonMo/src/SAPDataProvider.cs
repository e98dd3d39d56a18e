/*
 * Provides a product's SAP number and material description for a node and language, with per-key
 * caching. Keys combine language, CTN and a suffix for redundant nodes, so redundant and plain
 * nodes of one product are cached separately. When the description in the requested language is
 * blank, the English entry is loaded and returned instead, even if it is blank too.
 */
using System.Linq;
using System.Numerics;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class SAPDataProvider : ISAPDataProvider
    {
        private const string RedundantSuffix = "_Redundant";

        private readonly IProductInfoProvider _pim;
        private readonly IRedundantSuffixProvider _redundantSuffixProvider;
        private readonly Dictionary<string, SAPItem> _cache = new Dictionary<string, SAPItem>();

        public SAPDataProvider(
        IProductInfoProvider pim,
        IRedundantSuffixProvider redundantSuffixProvider)
        {
            _pim = pim;
            _redundantSuffixProvider = redundantSuffixProvider;
        }

        public virtual SAPItem Get(Node node, string languageCode)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // Redundancy is evaluated on every call, so the key follows the node's current state.
            bool redundant = node.RuntimeContext.Helper.IsRedundant(node);
            string key = GetNodeKey(node, languageCode, redundant);

            if (!_cache.ContainsKey(key))
            {
                GetSapDataProviderItem(node, languageCode, key, redundant);
            }

            // If the requested language is already "en", the key is unchanged and the cached blank
            // entry is returned.
            if (string.IsNullOrWhiteSpace(_cache[key]?.Description))
            {
                // try to load texts in english if they are missing in current language
                languageCode = "en";
                key = GetNodeKey(node, languageCode, redundant);
                if (!_cache.ContainsKey(key))
                {
                    GetSapDataProviderItem(node, languageCode, key, redundant);
                }
            }

            return _cache[key];
        }

        private void GetSapDataProviderItem(Node node, string languageCode, string key, bool redundant)
        {
            // currently there can be only one SAPMatNumber per product
            var number = _pim.GetProductProperty(node.ProductInfo.Ctn, "SAPNumber");
            var description = _pim.GetProductPropertiesWithLanguage(node.ProductInfo.Ctn, languageCode)
                .FirstOrDefault(i => i.Property == "SAPMatDescription");

            //create joined description text if the product is redundant
            if (redundant && description?.Value != null)
            {
                // Redundant nodes get the suffix joined into the description before caching; a
                // missing description is left as is.
                description.Value = _redundantSuffixProvider.JoinSuffix(node, description.Value, languageCode);
            }

            // CML-49709 Skip missing SAP Mat numbers/descriptions
            var item = new SAPItem
            {
                Number = number?.Value ?? string.Empty,
                Description = description?.Value ?? string.Empty
            };

            // A missing number or description becomes an empty string, never null. Add cannot
            // collide, because callers only come here for absent keys.
            _cache.Add(key, item);
        }

        private string GetNodeKey(Node node, string languageCode, bool redundant)
        {
            var suffix = redundant ? RedundantSuffix : string.Empty;
            // For example, language "de" and CTN "X1" give "de_X1_Redundant" for a redundant node
            // and "de_X1" otherwise.
            return $"{languageCode}_{node.ProductInfo.Ctn}{suffix}";
        }
    }
}
