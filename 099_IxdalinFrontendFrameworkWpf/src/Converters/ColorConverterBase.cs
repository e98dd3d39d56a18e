/*
 * Applies a color transform supplied by a derived class to a bound Color or SolidColorBrush,
 * returning a brush when the binding targets Brush; reverse conversion is refused.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public abstract class ColorConverterBase : IValueConverter
    {
        protected abstract Color GetConvertedColor(Color color);

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Color)
            {
                var semiConvertedColor = (Color)value;
                var convertedColor = GetConvertedColor(semiConvertedColor);

                // A Color source yields a Color for any target type other than exactly Brush.
                if (targetType == typeof(Brush))
                {
                    return new SolidColorBrush(convertedColor);

                }
                return convertedColor;
            }

            // A SolidColorBrush source always yields a new brush, whatever the target type.
            if (value is SolidColorBrush brush)
            {
                var convertedColor = GetConvertedColor(brush.Color);

                return new SolidColorBrush(convertedColor);
            }
            // Any other input, including null and brushes that are not solid, leaves the target
            // unset.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
