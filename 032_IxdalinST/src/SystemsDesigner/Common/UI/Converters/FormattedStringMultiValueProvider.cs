using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    /// <summary>
    /// Provider that is able to format string using values.
    /// That needed for messages in UI.
    /// </summary>
    public class FormattedStringMultiValueProvider : IMultiValueConverter
    {
        /// <summary>
        /// Convert one-way.
        /// </summary>
        /// <param name="values">Array that contain format and values to be inserted.</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>Formatted string.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Check if array contains at least 2 items and there is no non-string value.
            if (null == values || values.Length < 2 || values.Any(v => !(v is string)))
            {
                return string.Empty;
            }

            // Example: {"{0} of {1}", "3", "5"} gives "3 of 5". A null among the values fails the
            // string check above and yields an empty string.
            var format = values[0] as string;
            var formatArguments = new string[values.Length - 1];
            for (int i = 1; i < values.Length; i++)
            {
                formatArguments[i - 1] = values[i] as string;
            }

            // The string array is passed as the params array itself. A placeholder beyond the
            // arguments, such as "{2}" with two arguments, throws FormatException.
            return string.Format(format, formatArguments);
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="value"> value</param>
        /// <param name="targetTypes">target types</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>Never</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
