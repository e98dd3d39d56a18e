/*
 * Turns a wrapped value into a display name for a language, choosing the method by the value's
 * runtime type. A property descriptor sequence is resolved through its group names, another
 * provider is asked directly, and a string is treated as a localization key. An ILocalizable
 * localizes itself, and anything else falls back to ToString. DisplayName uses the language
 * service's current system language.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class DisplayNameProvider : IDisplayNameProvider
    {
        private const string AccessoryGroup = "Accessory";
        private readonly object _value;

        public DisplayNameProvider(ILocalizationService localizationService, ILanguageService languageService, object value)
        {
            LocalizationService = localizationService;
            LanguageService = languageService;
            _value = value;

            // The result is discarded, so any lookup that throws for this value throws during
            // construction.
            GetDisplayName("en");
        }

        public ILanguageService LanguageService { get; }

        public ILocalizationService LocalizationService { get; }

        public string DisplayName => GetDisplayName(LanguageService.SystemLanguage.Key);

        public string GetDisplayName(string language)
        {
            // If no accessory group qualifies, the last descriptor whose group name in the
            // language is non-null wins; Last throws if none has one.
            if (_value is IEnumerable<PropertyDescriptor> propertyDescriptors)
            {
                //In case the model contain an accessory group, this ones has priority
                var accessoryProperty = propertyDescriptors.FirstOrDefault(r => r.Definition.GroupInfo.GroupId == "Accessories" && r.Definition.GroupInfo.DisplayNameProvider.DisplayName != null && r.Definition.GroupInfo.DisplayNameProvider.GetDisplayName("en").Equals(AccessoryGroup, StringComparison.OrdinalIgnoreCase));
                // A descriptor qualifies only with GroupId "Accessories" and an English group name
                // equal to "Accessory", ignoring case.
                if (accessoryProperty != null)
                {
                    return accessoryProperty.Definition.GroupInfo.DisplayNameProvider.GetDisplayName(language);
                }

                //get the last level that isn't null
                return propertyDescriptors.Last(r => r.Definition.GroupInfo.DisplayNameProvider.GetDisplayName(language) != null).Definition.GroupInfo.DisplayNameProvider.GetDisplayName(language);
            }
            else if (_value is IDisplayNameProvider displayNameProvider)
            {
                return displayNameProvider.GetDisplayName(language);
            }
            else if (_value is string key)
            {
                // The string is a localization key and is not returned as it is.
                return LocalizationService.GetValue(language, key);
            }
            else if (_value is ILocalizable localizable)
            {
                return localizable.ToLocalize(LocalizationService, language);
            }
            else
            {
                // A null value gives null.
                return _value?.ToString();
            }
        }
    }
}
