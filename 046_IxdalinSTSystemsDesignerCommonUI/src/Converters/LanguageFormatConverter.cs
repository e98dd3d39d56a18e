/*
 * Formats a value with a localized format string. The three values are a runtime context, the
 * value and a resource key, and the value is inserted at {0} of the key's text for the current
 * language. ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    public class LanguageFormatConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ArgumentChecker.ThrowIfNullFast(values);

            if (values.Length != 3)
            {
                throw new ArgumentException("Array must have 3 values", nameof(values));
            }

            var runtime = values[0] as IRuntimeContext;
            var value = values[1].ToString();
            // Without a runtime context, the value's plain text is returned unformatted.
            if (runtime == null)
            {
                return value;
            }

            var localizationService = runtime.LocalizationService;
            var languageService = runtime.LanguageService;
            return string.Format(localizationService.GetValue(languageService.CurrentLanguage.Key, values[2].ToString()), value);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
