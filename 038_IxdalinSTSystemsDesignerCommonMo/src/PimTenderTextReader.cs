/*
 * Reads a product's Tender property text by CTN and language from the product information
 * provider. It falls back to an English entry when the requested language yields none or an empty
 * value. Results are cached per CTN and requested language, null included, so each pair queries
 * the provider at most once.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class PimTenderTextReader : IPimTenderTextReader
    {
        private const string TenderTextProperty = "Tender";
        private const string FallbackLanguage = "en";

        private readonly IProductInfoProvider _pim;
        private readonly ILanguageService _languageService;
        /// <summary>
        /// The outer key is the CTN; the inner key is the requested language code.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _cache = new Dictionary<string, Dictionary<string, string>>();

        public PimTenderTextReader(IProductInfoProvider pim, ILanguageService languageService)
        {
            _pim = pim;
            _languageService = languageService;
        }

        public string GetTenderText(Node node, string languageCode)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            if (node.ProductInfo.Ctn == null)
            {
                // Without a CTN there is nothing to look up, and nothing is cached.
                return null;
            }

            string text = null;

            if (!_cache.TryGetValue(node.ProductInfo.Ctn, out var byLanguage) || !byLanguage.TryGetValue(languageCode, out text))
            {
                var tenderText = _pim.GetProductPropertiesWithLanguage(node.ProductInfo.Ctn, languageCode).FirstOrDefault(i => i.Property == TenderTextProperty);

                if (tenderText == null || string.IsNullOrEmpty(tenderText.Value))
                {
                    // The fallback only accepts Tender entries that have an aspect starting with
                    // "en".
                    tenderText = _pim.GetProductPropertiesWithLanguage(node.ProductInfo.Ctn, FallbackLanguage) .FirstOrDefault(i => i.Property == TenderTextProperty && i.Aspects.Any(a => a.StartsWith(FallbackLanguage)));
                }

                text = tenderText?.Value;

                if (_cache.ContainsKey(node.ProductInfo.Ctn))
                {
                    // Stored under the requested language code even when the English fallback
                    // supplied the text.
                    _cache[node.ProductInfo.Ctn][languageCode] = text;
                }
                else
                {
                    _cache[node.ProductInfo.Ctn] = new Dictionary<string, string> { { languageCode, text } };
                }
            }

            return text;
        }
    }
}
