namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using global::Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// The language property descriptor converter
    /// </summary>
    /// <seealso cref="IValueConverter" />
    public class LanguagePropertyDescriptorConverter : IValueConverter
    {
        #region Public Methods

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A converter parameter is required because it names the property whose descriptor is
            // looked up.
            ArgumentChecker.ThrowIfNullFast(parameter);

            // The value must be a Node; for any other type null is returned.
            var node = value as Node;
            if (node == null)
            {
                return null;
            }

            // The property descriptor object is returned as is; the property name
            // comes from the binding parameter.
            return node.RuntimeContext.PropertyService.GetPropertyDescriptor(node, parameter.ToString());
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Nothing.</returns>
        /// <exception cref="System.InvalidOperationException">Conversion is only allowed in one direction.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion only runs one way, so binding back always throws.
            throw new InvalidOperationException();
        }

        #endregion
    }
}
