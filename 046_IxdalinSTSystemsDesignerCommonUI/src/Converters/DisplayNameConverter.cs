/*
 * Replaces the base conversion entirely, so Node values are no longer routed to GetNodeInfo and
 * yield null. Instead it maps possible values, property descriptors, definitions, defaults
 * definitions and application settings to display text. Each resolves its language key through
 * GetLanguage, using the language service of its own display name provider.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    /// <summary>
    /// A converter for DisplayNameProvider - generic object.
    /// </summary>
    public class DisplayNameConverter : BaseDisplayNameConverter
    {

		protected override object ConvertInternal(object value, object parameter)
		{
			if (value is PossibleValue possibleValue)
			{
				var languageService = possibleValue.DisplayNameProvider.LanguageService;
				var localizationService = possibleValue.DisplayNameProvider.LocalizationService;
				if (possibleValue.Value is ILocalizable localizable)
				{
					return localizable.ToLocalize(localizationService, GetLanguage(languageService, parameter));
				}
				// Without ILocalizable, the display name serves as a format string with the value
				// as argument zero; for example, "{0} mm" with value 5 gives "5 mm".
				return string.Format(possibleValue.DisplayNameProvider.GetDisplayName(GetLanguage(languageService, parameter)), possibleValue.Value);
			}
			else if (value is PropertyDescriptor propertyDescriptor)
			{
				var languageService = propertyDescriptor.DisplayNameProvider.LanguageService;
				return propertyDescriptor.DisplayNameProvider.GetDisplayName(GetLanguage(languageService, parameter));
			}
			else if (value is PropertyDefinition propertyDefinition)
			{
				var languageService = propertyDefinition.DisplayNameProvider.LanguageService;
				return propertyDefinition.DisplayNameProvider.GetDisplayName(GetLanguage(languageService, parameter));
			}
			else if (value is ApplicationSettings applicationSettings)
			{
				// Application settings return their display name without any language selection.
				return applicationSettings.DisplayName;
			}
			else if (value is PropertyDefaultsDefinition propertyDefaultsDefinition)
			{
				var languageService = propertyDefaultsDefinition.DisplayNameProvider.LanguageService;
				return propertyDefaultsDefinition.DisplayNameProvider.GetDisplayName(
					GetLanguage(languageService, parameter));
			}
			else if (value is string)
			{
				return value.ToString();
			}
			else
			{
				return null;
			}
		}
	}
}
