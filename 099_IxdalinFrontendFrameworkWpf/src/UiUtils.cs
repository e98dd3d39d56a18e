using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf
{
    /// <summary>
    /// Walks the visual tree, falling back to the logical tree where an element has no visual
    /// parent (e.g. content in a popup or a document).
    /// </summary>
    public static class UiUtils
    {
        /// <summary>
        /// The nearest ancestor of type T, not the element itself; null when there is none.
        /// </summary>
        public static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = GetParent(parent);
            }

            return parent as T;
        }

        /// <summary>
        /// The first descendant of type T, depth first.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            return FindChildren<T>(parent).FirstOrDefault();
        }

        /// <summary>
        /// The first descendant of type T with this Name, depth first.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : FrameworkElement
        {
            return FindChildren<T>(parent).FirstOrDefault(c => c.Name == childName);
        }

        /// <summary>
        /// All descendants of type T, depth first in child order, the element itself excluded.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            return FindAllChilds<T>(parent, c => true);
        }

        /// <summary>
        /// All descendants of type T that match the predicate, depth first in child order.
        /// </summary>
        public static IEnumerable<T> FindAllChilds<T>(DependencyObject parent, Func<T, bool> predicate) where T : DependencyObject
        {
            if (parent == null)
            {
                yield break;
            }

            var count = IsVisual(parent) ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match && predicate(match))
                {
                    yield return match;
                }

                foreach (var descendant in FindAllChilds(child, predicate))
                {
                    yield return descendant;
                }
            }
        }

        internal static DependencyObject GetParent(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            var parent = IsVisual(child) ? VisualTreeHelper.GetParent(child) : null;
            return parent ?? LogicalTreeHelper.GetParent(child);
        }

        private static bool IsVisual(DependencyObject element)
        {
            return element is Visual || element is System.Windows.Media.Media3D.Visual3D;
        }
    }

    /// <summary>
    /// Lets a call be chained after a null-conditional access.
    /// </summary>
    public static class ObjectExtensions
    {
        public static TResult Let<T, TResult>(this T value, Func<T, TResult> function)
        {
            return function(value);
        }
    }
}
