using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Converts a <see cref="Color"/> object to its RGB name.
    /// An empty <see cref="Color"/> object gets converted to <c>null</c>.
    /// </summary>
    public class ColorToRgbNameConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts a <see cref="Color"/> object to its RGB name.
        /// </summary>
        /// <param name="value">Source color.</param>
        /// <param name="targetType">Target type (ignored).</param>
        /// <param name="parameter">Optional parameter (ignored).</param>
        /// <param name="culture">Culture info (ignored).</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and empty colours both give null, so the binding target shows nothing.
            if (value == null)
            {
                return null;
            }

            var colorValue = (Color)value;

            if (colorValue.IsEmpty)
            {
                return null;
            }

            if (string.IsNullOrEmpty(colorValue.Name))
            {
                return null;
            }

            // Named colours give their name, others a text such as "255, 128, 0"; alpha is left
            // out.
            return colorValue.IsNamedColor ? colorValue.Name : string.Format($"{colorValue.R}, {colorValue.G}, {colorValue.B}");
        }

        /// <summary>
        /// Converts Convert a String containing the name of a <see cref="Color"/>
        /// (though this converter does not support this direction, since a never
        /// used then converter is needless).
        /// </summary>
        /// <param name="value">Source color name.</param>
        /// <param name="targetType">Target type (ignored).</param>
        /// <param name="parameter">Optional parameter (ignored).</param>
        /// <param name="culture">Culture info (ignored).</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A string cannot be cast to Color?, so any non-null value of another type throws
            // here.
            return (Color?)value;
        }

        #endregion
    }
}
