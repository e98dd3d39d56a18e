/*
 * Produces the heading for a property in a parameters view. It first looks up localized text under
 * the property id plus "Parameters" in the current language; failing that, it falls back to the
 * property's display name in a language chosen by the binding parameter. Values that are not
 * PropertyDescriptors give an empty string, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class PropertyTitleInParametersConverter : IValueConverter
    {
        private const string ParametersNameSuffix = "Parameters";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string retValue = string.Empty;
            ILocalizationService localizationService;
            PropertyDescriptor propertyDescriptor = value as PropertyDescriptor;

            if (propertyDescriptor != null)
            {
                ILanguageService languageService = propertyDescriptor.Node.RuntimeContext.LanguageService;
                localizationService = propertyDescriptor.Node.RuntimeContext.LocalizationService;
                string propertyId = propertyDescriptor.Definition.Definition.PropertyId;
                string language = GetLanguage(languageService, parameter);
                // For example, property id "Speed" is looked up as "SpeedParameters". The lookup
                // always uses the current language; only the display-name fallback honors the
                // parameter.
                retValue = localizationService.TryGet(languageService.CurrentLanguage.Key, propertyId + ParametersNameSuffix, out string localization) ?
                            localization :
                            propertyDescriptor.DisplayNameProvider.GetDisplayName(language);
            }

            return retValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        private string GetLanguage(ILanguageService languageService, object parameter)
        {
            // Only the exact, case-sensitive string "output" selects the current language; any
            // other or missing parameter uses the system language.
            return parameter is string type && type == "output" ? languageService.CurrentLanguage.Key : languageService.SystemLanguage.Key;
        }
    }
}
