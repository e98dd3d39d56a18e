namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Common.UI;

    /// <summary>
    /// Base for converters that turn a bound node into a command opening the parameter grid for the
    /// category the subclass names.
    /// </summary>
    internal abstract class ShowParametersBaseConverter : IValueConverter
    {
        /// <summary>
        /// Gets the properties category.
        /// </summary>
        protected abstract string PropertiesCategory { get; }

        /// <inheritdoc />
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new command is made on each conversion and captures the bound value; a value that
            // is not a Node reaches DoShowParameters as null.
            return new DelegateCommand(() =>
            {
                DoShowParameters(value as Node);
            });
        }

        /// <inheritdoc />
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <exception cref="T:System.InvalidOperationException">Always.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; the command cannot be turned back into a node.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Does show parameters.
        /// </summary>
        /// <param name="node">The node.</param>
        private void DoShowParameters(Node node)
        {
            // Navigation happens only when the runtime allows a new transaction, otherwise the
            // click does nothing.
            if (node != null && node.RuntimeContext.Runtime.CanStartTransaction(nameof(DoShowParameters)))
            {
                // The log text is built lazily, so the tree path is computed only if the user
                // action is actually written.
                Lazy<string> message = new Lazy<string>(() => $"Navigate to Grid from {node.RuntimeContext.Helper.GetFullPathInTree(node)}");
                node.RuntimeContext.Logger.UserAction(message);
                // The template must be set before navigating so the grid opens on this category.
                node.RuntimeContext.DataProjectionService.SetTemplate(PropertiesCategory);
                node.RuntimeContext.NavigationService.Navigate(node.RuntimeContext.DataProjectionService);
            }
        }
    }
}
