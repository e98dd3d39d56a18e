using System;
using System.Globalization;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    /// <summary>
    /// Provide multiplication used for double values.
    /// </summary>
    public class MultiplicationConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert one way.
        /// </summary>
        /// <param name="values">Values to be multiplicated.</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>multiplication</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            ArgumentChecker.ThrowIfNullFast(values);
            // Starts at 1.0, so an empty array, or one with no doubles, yields 1.0.
            var res = 1.0;
            for (int i = 0; i < values.Length; i++)
            {
                // Only boxed doubles count. Ints, strings and nulls are skipped, e.g. {2.0, 0.5,
                // 3} gives 1.0.
                if (values[i] is double)
                {
                    res *= (double)values[i];
                }
            }

            return res;
        }

        /// <summary>
        /// not implemented
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetTypes">target types</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>Never</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
