/*
 * Keeps a collection in step with a Selector's selection through the SelectedItems attached
 * property. Setting a non-null collection fills it from the current selection, and the first such
 * assignment also hooks SelectionChanged and the item container generator's StatusChanged. Later
 * selection changes are copied into the collection item by item, and assigning null removes the
 * SelectionChanged handler.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class MultiselectionBehavior : DependencyObject
    {
        /// <summary>
        /// The stored value must also implement IList, or the refresh and the selection sync both
        /// leave it untouched.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.RegisterAttached(
            "SelectedItems",
            typeof(INotifyCollectionChanged),
            typeof(MultiselectionBehavior),
            new PropertyMetadata(null, OnSelectedItemsPropertyChangedCallback));

        public static INotifyCollectionChanged GetSelectedItems(DependencyObject obj)
        {
            return (INotifyCollectionChanged)obj?.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject obj, object value)
        {
            obj?.SetValue(SelectedItemsProperty, value);
        }

        private static void OnSelectedItemsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Selector selector)
            {
                // Rebuilds the list once item containers exist, because a container's IsSelected
                // can only be read after the generator has produced it.
                var itemGeneratorStatusChanged = new EventHandler((s, args) =>
                {
                    if ((s as ItemContainerGenerator)?.Status == GeneratorStatus.ContainersGenerated)
                    {
                        RefreshSelectedItems(selector);
                    }
                });

                if (e.NewValue == null)
                {
                    selector.SelectionChanged -= OnSelectionChanged;
                    selector.ItemContainerGenerator.StatusChanged -= itemGeneratorStatusChanged;
                }
                else
                {
                    // This runs for every non-null value, so swapping one collection for another
                    // fills the new one. Handlers are added only when the old value was null, so a
                    // swap does not subscribe them twice.
                    RefreshSelectedItems(selector);

                    if (e.OldValue == null)
                    {
                        selector.SelectionChanged += OnSelectionChanged;
                        selector.ItemContainerGenerator.StatusChanged += itemGeneratorStatusChanged;
                    }
                }
            }
        }

        private static void RefreshSelectedItems(Selector selector)
        {
            if (selector == null)
            {
                return;
            }

            if (GetSelectedItems(selector) is IList selectedItems)
            {
                // The list is cleared and then rebuilt in Items order. The dynamic call needs the
                // concrete selector to expose a SelectedItems property at run time.
                selectedItems.Clear();

                foreach (var item in selector.Items)
                {
                    var container = selector.ItemContainerGenerator.ContainerFromItem(item);
                    if (((dynamic)selector).SelectedItems.Contains(item)
                        || (container != null && ((dynamic)container).IsSelected == true))
                    {
                        selectedItems.Add(item);
                    }
                }
            }
        }
        
        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Because it is an attached property, multiple selectors can invoke the selection changed event:
            // Your selector -> the attached property -> An inner selector -> the attached property -> Your selector
            if (e.OriginalSource != e.Source)
            {
                return;
            }

            if (sender is DependencyObject d
                && d.GetValue(SelectedItemsProperty) is IList selectedItems)
            {
                // Removals run before additions, and added items go to the end of the list rather
                // than into their Items position.
                foreach (var item in e.RemovedItems)
                {
                    selectedItems.Remove(item);
                }

                foreach (var item in e.AddedItems)
                {
                    selectedItems.Add(item);
                }
            }
        }
    }
}
