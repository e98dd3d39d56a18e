/*
 * Turns a bound Node into a command that takes a string argument. When executed, the command logs
 * a user action and asks the node's selection manager to select the node, passing the argument as
 * interface names. The node is captured when Convert runs, so each re-evaluation of the binding
 * creates a new command.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    internal class SelectConverter : IValueConverter
    {
        public SelectConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new DelegateCommand<string>(s =>
            {
                Node node = value as Node;
                var context = node.RuntimeContext;

                // A null or empty argument logs a plain selection; otherwise the entry names the
                // mode and the node's full tree path. The Lazy wrapper means the path is built
                // only if the logger reads the value.
                if (string.IsNullOrEmpty(s))
                    context.Logger.UserAction(new Lazy<string>(() => "Select " + context.Helper.GetFullPathInTree(node)));
                else
                    context.Logger.UserAction(new Lazy<string>(() => "Add Mode " + s + " " + context.Helper.GetFullPathInTree(node)));

                DoSelect(node, s);
            });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        private void DoSelect(Node node, string interfacesNames)
        {
            node.RuntimeContext.SelectionManager.SetSelected(node, interfacesNames, null);
        }
    }
}
