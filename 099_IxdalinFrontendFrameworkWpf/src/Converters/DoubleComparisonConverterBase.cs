using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public abstract class DoubleComparisonConverterBase : IValueConverter
    {
        protected abstract bool Compare(double value, double comparand);

        private double GetDouble(object o)
        {
            switch (o)
            {
                case null:
                    return double.NaN;
                case string _:
                    // Strings are parsed with the current culture and throw on bad text, unlike
                    // other types, which become NaN.
                    return double.Parse((string)o);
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
            var result = Compare(GetDouble(value), GetDouble(parameter));
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("ConvertBack not supported by IsLargerThanConverter");
        }
    }
}
