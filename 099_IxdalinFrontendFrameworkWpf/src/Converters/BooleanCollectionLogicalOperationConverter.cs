/*
 * Folds any number of bound values into one bool with the configured And or Or; a value that isn't
 * a bool counts as false.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public class BooleanCollectionLogicalOperationConverter : IMultiValueConverter
    {
        public LogicalOperation LogicalOperation { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // No values means false, even for And.
            if (values == null || values.Length < 1)
            {
                return false;
            }

            // Seed is true for And and false otherwise; And over {true, null} gives false, Or over
            // {false, "x"} gives false, and an operation matching neither case returns false.
            var result = LogicalOperation == LogicalOperation.And;

            foreach (var value in values)
            {
                switch (LogicalOperation)
                {
                    case LogicalOperation.And:
                        result &= value is bool logicalAndValue && logicalAndValue;
                        break;

                    case LogicalOperation.Or:
                        result |= value is bool logicalOrValue && logicalOrValue;
                        break;
                }
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
