using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Converters
{
    /// <summary>
    /// Converts a value by a defined key-value mapping.
    /// </summary>
    public class KeyValueMappingConverter<TMapping> : IValueConverter where TMapping : IKeyValueMapping
    {
        /// <summary>
        /// Converts a defined key to its corresponding value.
        /// </summary>
        /// <param name="value">Key to convert.</param>
        /// <param name="targetType">Target type (ignored).</param>
        /// <param name="parameter">Optional parameter (ignored).</param>
        /// <param name="culture">Culture info (ignored).</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Mappings != null && Mappings.Count > 0)
            {
                // Only the first matching mapping counts; a later duplicate key is never used.
                // Equals follows object equality, so a boxed 1 does not match 1.0 or "1".
                var mapping = Mappings.FirstOrDefault(m => Equals(m.Key, value));
                if (mapping != null)
                {
                    return mapping.Value;
                }
            }

            // An empty list or no match leaves the binding unset rather than returning null.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Converts a defined value to its corresponding key.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="targetType">Target type (ignored).</param>
        /// <param name="parameter">Optional parameter (ignored).</param>
        /// <param name="culture">Culture info (ignored).</param>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Mappings != null && Mappings.Count > 0)
            {
                // The reverse lookup takes the first mapping whose value matches, so duplicate
                // values always map back to the earliest key.
                var mapping = Mappings.FirstOrDefault(m => Equals(m.Value, value));
                if (mapping != null)
                {
                    return mapping.Key;
                }
            }

            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// List of defined key-value mappings.
        /// </summary>
        public List<TMapping> Mappings { get; } = new List<TMapping>();
    }
}
