namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Shows a value as text in the given language's culture (the current culture for none); a
    /// localizable value localizes itself.
    /// </summary>
    public class DefaultPropertyFormatter : IPropertyFormatter
    {
        public string GetString(PropertyDefinition propertyDefinition, string languageCode, object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is LocalizedValue localized)
            {
                return localized.GetLocalized(languageCode)?.ToString();
            }

            var culture = string.IsNullOrEmpty(languageCode) ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(languageCode);
            return value is IFormattable formattable ? formattable.ToString(null, culture) : value.ToString();
        }
    }
}
