using System.Windows;
using System.Windows.Media;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Utilities
{
    /// <summary>
    /// Searches of the visual tree.
    /// </summary>
    public static class VisualTreeUtilities
    {
        /// <summary>
        /// First element of type T named <paramref name="name"/> below <paramref name="root"/>
        /// (the root itself included), depth first; null when there is none. A control's template
        /// is applied first so its parts can be found.
        /// </summary>
        public static T FindElementByName<T>(DependencyObject root, string name) where T : FrameworkElement
        {
            if (root == null)
            {
                return null;
            }

            if (root is T element && element.Name == name)
            {
                return element;
            }

            (root as FrameworkElement)?.ApplyTemplate();
            var count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                var found = FindElementByName<T>(VisualTreeHelper.GetChild(root, i), name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
