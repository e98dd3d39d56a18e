namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.UI.TextResources;
    using global::Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// The negative loop length converter.
    /// </summary>
    public class NegativeLoopLengthConverter : IMultiValueConverter, IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts the specified values.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Converter results.</returns>
        /// <exception cref="System.ArgumentException">Array must have 3 values - values</exception>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ArgumentChecker.ThrowIfNullFast(values);

            // Expects the runtime context, then the length, then the label resource key, in that
            // order.
            if (values.Length != 3)
            {
                throw new ArgumentException("Array must have 3 values", nameof(values));
            }

            var runtime = values[0] as IRuntimeContext;
            object length = values[1];

            // Set to safety default,
            // means that we have no connected devices.
            if (runtime == null)
                return length.ToString();

            ILocalizationService localizationService = runtime.LocalizationService;
            ILanguageService languageService = runtime.LanguageService;

            // The third value is the localization key of the label format, which must hold a {0}
            // placeholder for the length text.
            string lengthLabel = localizationService.GetValue(languageService.CurrentLanguage.Key, values[2].ToString());
            string lengthText;

            // Only a decimal length is checked for the negative overload marker; other types are
            // always formatted as plain lengths.
            if (length is decimal)
            {
                // Handle the case, where we have exceeded the maximum length.
                // VDS has to send a value -1 in this case.
                var itemLength = (decimal)length;
                // Any negative value is treated as overload, not only -1.
                if (itemLength < 0)
                {
                    lengthText = localizationService.GetValue(languageService.CurrentLanguage.Key, "LoopLengthOverload");
                }
                else
                {
                    lengthText = string.Format(localizationService.GetValue(languageService.CurrentLanguage.Key, "LengthSummaryFormat"), length);
                }
            }
            else
            {
                lengthText = string.Format(localizationService.GetValue(languageService.CurrentLanguage.Key, "LengthSummaryFormat"), length);
            }

            // The label wraps the formatted text; for example, a label of "Length: {0}" with a
            // length of 12.5 produces the label followed by the LengthSummaryFormat output.
            return string.Format(lengthLabel, lengthText);
        }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Formated value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws here instead of showing empty text.
            ArgumentChecker.ThrowIfNullFast(value);

            if (value is decimal)
            {
                // Handle the case, where we have exceeded the maximum length.
                // VDS has to send a value -1 in this case.
                var itemLength = (decimal)value;
                // A negative decimal shows the overload text in place of a number.
                if (itemLength < 0)
                {
                    return Resources.LoopLengthOverload;
                }
            }

            // Non-decimal values, such as an int, are never treated as overloads, even when
            // negative.
            return string.Format(TextResources.Resources.LengthSummaryFormat, value);
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Nothing.</returns>
        /// <exception cref="System.InvalidOperationException">Conversion is only allowed in one direction.</exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Both converters work one way only, so binding back always throws.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Nothing.</returns>
        /// <exception cref="System.InvalidOperationException">Conversion is only allowed in one direction.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        #endregion
    }
}
