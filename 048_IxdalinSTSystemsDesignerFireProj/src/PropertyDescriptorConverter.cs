using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// An <see cref="IValueConverter"/> that returns the <see cref="PropertyDescriptor"/> for a given id. 
    /// </summary>
    public class PropertyDescriptorConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws when no property id is given, so a binding without a ConverterParameter fails
            // here.
            ArgumentChecker.ThrowIfNullFast(parameter);
            // The cast yields null when the bound value is not a Node, in which case null is
            // returned.
            Common.Model.Node node = value as Common.Model.Node;
            if (node == null)
            {
                return null;
            }
            // The parameter is turned into a string and used as the property id; the descriptor is
            // looked up through the node's own runtime property service.
            PropertyDescriptor pd = node.RuntimeContext.PropertyService.GetPropertyDescriptor(node, parameter.ToString());

            return pd;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        /// <exception cref="InvalidOperationException">Always thrown.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter works only one way; any binding that tries to write back throws.
            throw new InvalidOperationException();
        }

        #endregion
    }
}
