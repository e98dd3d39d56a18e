using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Provides simple binding in XAML to convert a value by multiplying a fixed factor (i.e. 1.05).
    /// </summary>
    public class MultiplicationConverter : IValueConverter
    {
        public MultiplicationConverter()
        {
            Multiplicator = 1;
        }

        /// <summary>
        /// Gets or sets the fixed multiplication factor to use.
        /// </summary>
        public double Multiplicator { get; set; }

        #region IValueConverter Implementation

        /// <summary>
        /// Converts the specified value by multiplying the value by the fixed factor or
        /// by multiplying the value with the parameter (if defined).
        /// </summary>
        /// <param name="value">The value to use for multiplication.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">An optional parameter to use, it overriddes the fixed factor.</param>
        /// <param name="culture">The culture to use.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetResult(value, targetType, parameter, (a, b) => a * b);
        }

        /// <summary>
        /// Converts the specified value by dividing the value by the fixed factor or
        /// by dividing the value by the parameter (if defined).
        /// </summary>
        /// <param name="value">The value to use for division.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">An optional parameter to use, it overrides the fixed factor.</param>
        /// <param name="culture">The culture to use.</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A Multiplicator or parameter of 0 makes the division give infinity or NaN, which
            // ChangeType cannot turn into an integer type.
            return GetResult(value, targetType, parameter, (a, b) => a / b);
        }

        private object GetResult(object value, Type targetType, object parameter, Func<double, double, double> operation)
        {
            // guard against null values
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // we do not handle multiplication on strings
            if (value is string)
            {
                return DependencyProperty.UnsetValue;
            }

            // we need the type so we can convert it back properly
            // object means the type has not been set in the binding
            Type type = targetType;

            // Without a usable target type, the result takes the source type, so an int source
            // stays an int.
            if (type == null || type == typeof(object))
            {
                type = value.GetType();
            }

            // convert the initial value
            var init = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);

            // use the multiplicator from the current instance
            var multiplicator = Multiplicator;

            // check if a parameter has been passed
            if (parameter != null)
            {
                // The parameter replaces the fixed factor; with Multiplicator 2 and
                // parameter 3 the value is multiplied by 3.
                multiplicator = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            }

            // Integer targets round the result; 5 times 1.5 gives 7.5, which becomes 8 under
            // banker's rounding.
            return System.Convert.ChangeType(operation(init, multiplicator), type, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
