using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    /// <summary>
    /// Reads the value's indexer with the converter parameter as key, e.g. a node's children under
    /// an interface name (node["Detectors"]).
    /// </summary>
    public class IndexerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return null;
            }

            var indexer = value.GetType().GetProperty("Item", new[] { parameter.GetType() });
            return indexer?.GetValue(value, new[] { parameter });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
