/*
 * Appends a translated redundancy suffix to a taxonomy text, joined by ", ".
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class RedundantSuffixProvider : IRedundantSuffixProvider
    {
        public RedundantSuffixProvider(ILanguageService languageService, ILocalizationService localizationService, IModelHelper helper)
        {
            _languageService = languageService;
            _localizationService = localizationService;
            _helper = helper;

            // The attribute id is resolved once here, and every JoinSuffix call reads the product
            // attribute through it.
            _redundancySuffix = helper.GetAttributeId("RedundancySuffix");
        }

        public string JoinSuffix(Node node, string taxonomy, string languageCode = null)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // The product's RedundancySuffix attribute, when present, serves as the localization
            // key; otherwise the fixed key RedundantTaxonomySuffix is used.
            string redundantSuffixText = node.ProductInfo.Attributes.TryGet(_redundancySuffix, out string errorDescription)
                ? errorDescription
                : RedundantTaxonomySuffix;

            // An explicit languageCode wins; a null one falls back to the system language key.
            string redundantSuffixTranslation = _localizationService.GetValue(languageCode ?? _languageService.SystemLanguage.Key, redundantSuffixText);
            // Example: taxonomy "Pump" and translation "redundant" give "Pump, redundant".
            return string.Join(Separator, taxonomy, redundantSuffixTranslation);
        }

        private const string Separator = ", ";
        private const string RedundantTaxonomySuffix = "RedundantTaxonomySuffix";

        private readonly ILanguageService _languageService;
        private readonly ILocalizationService _localizationService;
        private readonly IModelHelper _helper;
        private readonly int _redundancySuffix;
    }
}
