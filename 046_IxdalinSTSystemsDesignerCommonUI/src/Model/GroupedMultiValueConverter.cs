/*
 * Adapts the single-value grouping converter to a multi-binding. The first bound value is passed
 * on as the node, and the second as the converter parameter that names the child collection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class GroupedMultiValueConverter : IMultiValueConverter
    {
        private readonly GroupedElementsConverter _innerConverter;

        public GroupedMultiValueConverter()
        {
            this._innerConverter = new GroupedElementsConverter();
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {

            // Anything other than exactly two non-null values returns null without calling the
            // inner converter.
            if (values == null || values.Length != 2 || values.Any(s => s == null))
            {
                return null;
            }

            return this._innerConverter.Convert(values[0], targetType, values[1], culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
