/*
 * Answers product property queries from the storage provider and caches each answer per product on
 * first request. Items are split by their aspects: null aspects mean universal properties, the
 * two-letter prefix of the first aspect groups localized ones, and aspect or language filters
 * build further lists. No cache is ever cleared, so once a product has been queried, later changes
 * in storage are not seen.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    public class ProductInfoProvider : IProductInfoProvider
    {
        private readonly IProductInfoStorageProvider _storage;
        /// <summary>
        /// Per product, the items whose aspects are null.
        /// </summary>
        private readonly Dictionary<string, List<PimItem>> _universalProperties;
        /// <summary>
        /// Holds language groups keyed by two-letter prefix.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<PimItem>>> _localizedProperties;
        /// <summary>
        /// Holds aspect or language queries keyed by their argument.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, List<PimItem>>> _aspectProperties;

        public ProductInfoProvider(
            IProductInfoStorageProvider storage
        )
        {
            _storage = storage;
            _universalProperties = [];
            _localizedProperties = [];
            _aspectProperties = [];
        }

        public IEnumerable<PimItem> GetAllItems()
        {
            return _storage.Items;
        }

        public IEnumerable<PimItem> GetProductProperties(
            string ctn
        )
        {
            // An unknown product yields an empty list from storage, which is cached like any
            // other.
            if (!_universalProperties.ContainsKey(ctn))
            {
                _universalProperties[ctn] = _storage[ctn].Where(i => i.Aspects == null)
                    .ToList();
            }

            return _universalProperties[ctn];
        }

        public PimItem GetProductProperty(
            string ctn,
            string property,
            string fallbackProperty = null
        )
        {
            var item = GetProductProperties(ctn)
                .FirstOrDefault(s => s.Property == property);

            // The fallback lookup is made without a fallback of its own, so only one level is
            // tried; e.g. if property "A" is missing and fallback "B" is present, B's item is
            // returned.
            return item ?? (fallbackProperty != null
                ? GetProductProperty(ctn, fallbackProperty)
                : null);
        }

        /// <summary>
        /// Groups by the first two characters of the first aspect, e.g. "de-CH" gives "de". Items
        /// with null aspects are skipped; an aspect shorter than two characters throws here.
        /// </summary>
        public Dictionary<string, List<PimItem>> GetProductLocalizedProperties(
            string ctn
        )
        {
            // Groups are built once per product.
            if (!_localizedProperties.ContainsKey(ctn))
            {
                _localizedProperties[ctn] = [];

                foreach (var pimItem in _storage[ctn])
                {
                    if (pimItem.Aspects == null)
                    {
                        continue;
                    }

                    var langValue = pimItem.Aspects.First()
                        .Substring(0, 2);

                    if (_localizedProperties[ctn].TryGetValue(langValue, out var languageItems))
                    {
                        languageItems.Add(pimItem);
                    }
                    else
                    {
                        _localizedProperties[ctn]
                            .Add(langValue, [pimItem]);
                    }
                }
            }

            return _localizedProperties[ctn];
        }

        public PimItem GetProductLocalizedProperty(
            string ctn,
            string property,
            string lang = "en"
        )
        {
            var localized = GetProductLocalizedProperties(ctn);

            // localized is never null here, so this returns null only for a product with no
            // aspect-tagged items.
            if (localized == null || !localized.Any())
            {
                return null;
            }

            // Single throws when a language group holds more than one item with this property, so
            // each property must appear once per language.
            if (localized.ContainsKey(lang) && localized[lang]
                    .Any(p => p.Property == property))
            {
                return localized[lang]
                    .Single(p => p.Property == property);
            }

            // Falls back to the "en" group, e.g. lang "fr" with no French item returns the English
            // one; for lang "en" this check repeats the one above with the same result.
            if (localized.TryGetValue("en", out var english) && english
                .Any(p => p.Property == property))
            {
                return english
                    .Single(p => p.Property == property);
            }

            return null;
        }

        public IEnumerable<PimItem> GetProductPropertiesWithAspect(
            string ctn,
            string aspect
        )
        {
            return GetProductPropertiesWithAspectInternal(ctn, aspect, SelectByAspect);
        }

        public IEnumerable<PimItem> GetProductPropertiesWithLanguage(
            string ctn,
            string languageCode
        )
        {
            ArgumentChecker.ThrowIfNullFast(languageCode);

            return GetProductPropertiesWithAspectInternal(ctn, languageCode, SelectByLanguage);
        }

        private static bool SelectByAspect(
            string newAspect,
            string[] aspects
        )
        {
            // Exact match against any of the item's aspects; items with null aspects never match.
            return aspects != null && aspects.Any(aspect => aspect == newAspect);
        }

        private static bool SelectByLanguage(
            string languageCode,
            string[] aspects
        )
        {
            // Matches an aspect equal to the code or containing the code plus a hyphen anywhere in
            // it, so "de" selects "de" and "de-CH".
            return aspects != null && aspects.Any(
                aspect => aspect == languageCode || aspect.IndexOf(languageCode + "-") >= 0
            );
        }

        private IEnumerable<PimItem> GetProductPropertiesWithAspectInternal(
            string ctn,
            string aspect,
            System.Func<string, string[], bool> selection
        )
        {
            if (!_aspectProperties.ContainsKey(ctn))
            {
                _aspectProperties[ctn] = [];
            }

            // Aspect and language queries share this per-product dictionary, keyed only by the
            // argument string. Whichever selector runs first for a given string therefore fixes
            // the cached list for both.
            if (!_aspectProperties[ctn]
                    .ContainsKey(aspect))
            {
                // The whole product list is filtered once per argument; later calls return the
                // same list instance.
                var items = _storage[ctn]
                    .Where(i => selection.Invoke(aspect, i.Aspects))
                    .ToList();

                _aspectProperties[ctn]
                    .Add(aspect, items);
            }

            return _aspectProperties[ctn][aspect];
        }
    }
}
