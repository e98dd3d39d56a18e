using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Determines which style the button has to be in dependency of the registration tab.
    /// </summary>
    public class MainButtonStyleConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        /// <summary>
        /// Converts <see cref="IMultiValueConverter"/>.
        /// </summary>
        public object Convert (object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Multi-bindings pass their bound values in this array, so a null array cannot be
            // resolved to either style.
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            // Expected layout: the first two entries are compared (for example the active tab and
            // this button's tab), the third is the style to use when they are equal, and the
            // fourth is the style otherwise.
            if (values[0].Equals(values[1]))
            {
                return values[2];
            }

            return values[3];
        }

        /// <summary>
        /// Convert back <see cref="MainButtonStyleConverter"/>.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The converter only works one way, so any attempt to convert back fails.
            throw new InvalidOperationException();
        }
        #endregion
    }
}
