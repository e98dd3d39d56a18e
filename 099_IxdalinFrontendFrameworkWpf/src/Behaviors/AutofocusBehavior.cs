/*
 * Hooks a Selector's SelectionChanged so that when a single item is newly selected, that item
 * receives focus. Setting PreventAutofocus to true on a Selector subscribes the handler, and any
 * other new value, including false or null, unsubscribes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Ixdalin.Frontend.Framework.Wpf.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Focus an element depending on a Selector, such as a
    /// TabControl or ListView.
    /// </summary>
    public class AutofocusBehavior : DependencyObject
    {
        public static readonly DependencyProperty PreventAutofocusProperty =
            DependencyProperty.RegisterAttached(
                "PreventAutofocus",
                typeof(bool?),
                typeof(AutofocusBehavior),
                new PropertyMetadata(OnPreventAutofocusPropertyChangedCallback));

        public static void SetPreventAutofocus(DependencyObject obj, object value)
        {
            obj?.SetValue(PreventAutofocusProperty, value);
        }

        public static bool? GetPreventAutofocus(DependencyObject obj)
        {
            return obj?.GetValue(PreventAutofocusProperty) as bool?;
        }

        private static void OnPreventAutofocusPropertyChangedCallback(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Elements that are not Selectors are ignored.
            if (!(d is Selector element))
                return;

            if ((bool?)e.NewValue == true)
            {
                element.SelectionChanged += OnSelectionChanged;
            }
            else
            {
                // Removing a handler that was never added has no effect, so clearing the property
                // on a Selector that never subscribed changes nothing.
                element.SelectionChanged -= OnSelectionChanged;
            }
        }

        /// <summary>
        /// SelectionChanged bubbles, so the OriginalSource check skips selections raised by nested
        /// selectors, such as a list inside a tab. Only ContentControl items, such as TabItem
        /// containers, get focus.
        /// </summary>
        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Upon switching tabs, focus the newly selected item.
            if (args.AddedItems.Count == 1 && args.OriginalSource == sender)
            {
                (args.AddedItems[0] as ContentControl)?.Focus();
            }
        }
    }
}
