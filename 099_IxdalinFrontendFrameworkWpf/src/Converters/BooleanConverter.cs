using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Converts a Boolean to the value given for true or for false; anything that is not true
    /// gives the false value. Converting back gives true only for a value equal to True.
    /// </summary>
    public class BooleanConverter<T> : IValueConverter
    {
        public BooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        public T True { get; set; }

        public T False { get; set; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? True : False;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is T t && EqualityComparer<T>.Default.Equals(t, True);
        }
    }
}
