/*
 * Flattens a row and column pair into one index, assuming two columns per row: row 3, column 1
 * gives 7. Any input other than exactly two ints gives 0, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Controls.FlexibleGridControl
{
    public class FlexibleGridIndexConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values.Length == 2 && values[0] is int && values[1] is int)
            {
                int row = (int)values[0];
                int column = (int)values[1];
                return (row * 2) + column;
            }

            return 0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
