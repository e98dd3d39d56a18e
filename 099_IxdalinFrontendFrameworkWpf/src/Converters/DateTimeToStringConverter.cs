using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Converts an object to a string by a defined date time format pattern.
    /// </summary>
    public class DateTimeToStringConverter : IValueConverter
    {
        public DateTimeToStringConverter()
        {
            // "G" is the general short date with long time pattern of the current thread culture,
            // not of the culture argument.
            DateTimeFormat = "G";
            UTC = false;
        }

        #region IValueConverter Members

        /// <summary>
        /// Converts a value to a string using the date time format pattern of this converter instance.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="targetType">Target type (ignored).</param>
        /// <param name="parameter">Optional parameter (ignored).</param>
        /// <param name="culture">Culture info (ignored).</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var dateTimeValue = value as DateTime?;

            if (dateTimeValue == null)
            {
                // Anything that is not a DateTime is passed through unchanged.
                return value;
            }

            var dateTime = dateTimeValue.Value;

            // Only values of Utc kind are shifted to local time; Unspecified is formatted as it
            // stands in either mode.
            if (!UTC && dateTime.Kind == DateTimeKind.Utc)
            {
                return dateTime.ToLocalTime().ToString(DateTimeFormat);
            }

            if (UTC && dateTime.Kind == DateTimeKind.Local)
            {
                return dateTime.ToUniversalTime().ToString(DateTimeFormat);
            }

            return dateTime.ToString(DateTimeFormat);
        }

        /// <summary>
        /// Do not call. Not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        public string DateTimeFormat { get; set; }
        public bool UTC { get; set; }
    }
}
