using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Converts null to the Null value and any other value to the NotNull value.
    /// </summary>
    public class NullConverter<T> : IValueConverter
    {
        public NullConverter(T nullValue, T notNullValue)
        {
            Null = nullValue;
            NotNull = notNullValue;
        }

        public T Null { get; set; }

        public T NotNull { get; set; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Null : NotNull;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
