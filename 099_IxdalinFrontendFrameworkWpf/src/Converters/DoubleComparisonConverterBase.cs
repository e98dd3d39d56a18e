using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public abstract class DoubleComparisonConverterBase : IValueConverter
    {
        protected abstract bool Compare(double value, double comparand);

        private double GetDouble(object o, IFormatProvider provider)
        {
            switch (o)
            {
                case null:
                    return double.NaN;
                case string _:
                    // Strings are parsed with the given culture and throw on bad text, unlike
                    // other types, which become NaN.
                    return double.Parse((string)o, provider);
                default:
                    try
                    {
                        return System.Convert.ToDouble(o);
                    }
                    catch (Exception)
                    {
                        return double.NaN;
                    }
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // NaN on either side makes both comparisons false, so a null value or missing
            // parameter yields false.
            // The XAML parameter is written in the invariant culture; a string value keeps the
            // current culture.
            return Compare(GetDouble(value, CultureInfo.CurrentCulture), GetDouble(parameter, CultureInfo.InvariantCulture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("ConvertBack not supported by IsLargerThanConverter");
        }
    }
}
