/*
 * Supplies a Node's full product name in the requested language, and when that is null or empty,
 * falls back to a localization key stored in the node's ProductNameBackup attribute.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
	/// <summary>
	///     A converter for product name property.
	/// </summary>
	public class DisplayFullNameConverter : BaseDisplayNameConverter
	{
		protected override object GetNodeInfo(Node node, string language)
		{
            ArgumentChecker.ThrowIfNullFast(node);
            string displayFullName = node.RuntimeContext.ProductNameHander.GetFullName(node, language);
            //check for values in backup attribute
            if (string.IsNullOrEmpty(displayFullName))
            {
                var unknownProductAttributeId = node.RuntimeContext.Helper.GetAttributeId("ProductNameBackup");
                string unknownProductNameKey;
                if (node.ProductInfo.Attributes.TryGet(unknownProductAttributeId, out unknownProductNameKey))
                {
                    var localizationService = node.RuntimeContext.LocalizationService;
                    var languageService = node.RuntimeContext.LanguageService;
                    // The fallback is looked up in the current language, not in the language
                    // passed to this method; if the attribute is absent, the empty or null name is
                    // returned unchanged.
                    displayFullName = localizationService.GetValue(languageService.CurrentLanguage.Key, unknownProductNameKey);
                }
            }
            return displayFullName;
		}
	}
}
