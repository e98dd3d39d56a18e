/*
 * Negates a bound number, bool, Vector or Thickness, choosing the operation from the binding's
 * target type, or from the value's own type when the target is object. Strings, unsupported types
 * and failed conversions leave the target unset. ConvertBack applies the same negation, since
 * negating twice restores the value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    public class NegationConverter : IValueConverter
    {
        public static readonly NegationConverter Instance = new NegationConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ignore strings
            if (value is string)
            {
                return DependencyProperty.UnsetValue;
            }

            // get type
            var type = targetType;

            // A null value with an object target keeps type object, which matches no branch below
            // and so returns unset.
            if ((type == typeof(object)) && (value != null))
            {
                type = value.GetType();
            }

            try
            {
                if (type == typeof(double))
                {
                    // Numeric branches convert to the target type first, so an int 5 bound to a
                    // double target returns -5.0.
                    return -System.Convert.ToDouble(value);
                }

                if (type == typeof(float))
                {
                    return -System.Convert.ToSingle(value);
                }

                if (type == typeof(short))
                {
                    // Unary minus on a short produces an int, so this result is boxed as int, not
                    // short.
                    return -System.Convert.ToInt16(value);
                }

                if (type == typeof(int))
                {
                    return -System.Convert.ToInt32(value);
                }

                if (type == typeof(long))
                {
                    return -System.Convert.ToInt64(value);
                }

                if (type == typeof(decimal))
                {
                    return -System.Convert.ToDecimal(value);
                }

                // Bool, Vector and Thickness require the value to already be that type; no
                // conversion is attempted.
                if ((type == typeof(bool)) && (value is bool))
                {
                    var b = (bool)value;
                    return !b;
                }

                if ((type == typeof(Vector)) && (value is Vector))
                {
                    var vector = (Vector)value;
                    return -vector;
                }

                if ((type == typeof(Thickness)) && (value is Thickness))
                {
                    var thickness = (Thickness)value;
                    return new Thickness(-thickness.Left, -thickness.Top, -thickness.Right, -thickness.Bottom);
                }
            }
            catch (InvalidCastException)
            {
                // Conversion failures, such as a non-numeric object or 100000 bound to a short
                // target, leave the target unset instead of throwing.
                return DependencyProperty.UnsetValue;
            }
            catch (FormatException)
            {
                return DependencyProperty.UnsetValue;
            }
            catch (OverflowException)
            {
                return DependencyProperty.UnsetValue;
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
