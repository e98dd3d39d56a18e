using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    /// <summary>
    /// Provide inverter for bool in interface.
    /// </summary>
    public class BoolInvertionProvider : IValueConverter
    {
        /// <summary>
        /// UI one-way convertion
        /// </summary>
        /// <param name="value">convertd</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a bool, including null, converts to false.
            bool inverted = false;
            if (value is bool)
            {
                inverted = !(bool)value;
            }

            return inverted;
        }

        /// <summary>
        /// not implemented back convertion
        /// </summary>
        /// <param name="value">vaue</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>Never.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two-way bindings fail here, so bind this converter one-way only.
            throw new InvalidOperationException();
        }
    }
}
