/*
 * Turns a bound Node into a command taking a PlaceholderType. Executing it selects the node
 * through its selection manager with that placeholder and no interface names. Unlike
 * SelectConverter it logs nothing, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    internal class SelectPlaceholderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new DelegateCommand<PlaceholderType>(p =>
            {
                DoSelect(value as Node, p);
            });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        private void DoSelect(Node node, PlaceholderType placeholder)
        {
            // Passes null for the interface names, the reverse of SelectConverter, which passes
            // null for the placeholder.
            node.RuntimeContext.SelectionManager.SetSelected(node, null, placeholder);
        }
    }
}
