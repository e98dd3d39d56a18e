/*
 * Attached properties that change how a ListBox selects. DisableUnselection, on any Selector, puts
 * the first removed item back whenever a change leaves nothing selected. SelectedItems mirrors the
 * list box selection as a list in both directions. While it holds an enumerable, the list box's
 * left mouse-downs are handled here: a plain click selects one item, Ctrl-click toggles an item,
 * Shift-click selects a range from the LastActionItem anchor, and a click on empty space clears
 * the selection. IgnoreSelectionWhenSelected is inherited and lets controls inside an already
 * selected item leave the current selection alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Ixdalin.Diagnostics;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class ListBoxExtension : DependencyObject
    {
        public static readonly DependencyProperty DisableUnselectionProperty =
            DependencyProperty.RegisterAttached("DisableUnselection", typeof(bool), typeof(ListBoxExtension),
                new PropertyMetadata(false, OnDisableUnselectionChanged));

        /// <summary>
        /// Each change runs OnSelectedItemsChanged: any non-null enumerable turns the mouse and
        /// selection handling on, and null turns it off.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems", typeof(IEnumerable<object>),
                typeof(ListBoxExtension), new PropertyMetadata(null, OnSelectedItemsChanged));

        /// <summary>
        /// Anchor for Shift-click ranges. Plain and Ctrl clicks set it; Shift clicks leave it
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty LastActionItemProperty =
            DependencyProperty.RegisterAttached("LastActionItem", typeof(object), typeof(ListBoxExtension));

        /// <summary>
        /// Inherits down the visual tree, so setting it on an item template reaches the controls
        /// inside. It is read only on the control found under the mouse.
        /// </summary>
        public static readonly DependencyProperty IgnoreSelectionWhenSelectedProperty =
            DependencyProperty.RegisterAttached(
                "IgnoreSelectionWhenSelected",
                typeof(bool),
                typeof(ListBoxExtension),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.Inherits));
        public static bool GetDisableUnselection(DependencyObject s)
        {
            // A null target or an unset value reads as false.
            return (bool?)s?.GetValue(DisableUnselectionProperty) == true;
        }

        public static void SetDisableUnselection(DependencyObject s, bool value)
        {
            s?.SetValue(DisableUnselectionProperty, value);
        }

        public static bool GetIgnoreSelectionWhenSelected(DependencyObject s)
        {
            return (bool?)s?.GetValue(IgnoreSelectionWhenSelectedProperty) == true;
        }

        public static void SetIgnoreSelectionWhenSelected(DependencyObject s, bool value)
        {
            s?.SetValue(IgnoreSelectionWhenSelectedProperty, value);
        }

        public static IEnumerable<object> GetSelectedItems(DependencyObject s)
        {
            return (IEnumerable<object>)s?.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject s, IEnumerable<object> value)
        {
            // ListBoxSelectionChanged creates a guard with the same object and property name and
            // writes nothing back while its IsActive is true. This guard is opened around the
            // Clear and Add calls below for that pairing.
            using (new ReentryGuard(s, SelectedItemsProperty.Name))
            {
                if (s is ListBox listBox)
                {
                    // Single mode takes only the first value, or null when the sequence is empty.
                    if (listBox.SelectionMode == SelectionMode.Single)
                    {
                        listBox.SelectedItem = value.FirstOrDefault();
                    }
                    else
                    {
                        listBox.SelectedItems.Clear();
                        if (value != null)
                        {
                            foreach (var item in value)
                            {
                                listBox.SelectedItems.Add(item);
                            }
                        }
                    }
                }

                // Storing a different value raises OnSelectedItemsChanged, which re-attaches the
                // handlers.
                s?.SetValue(SelectedItemsProperty, value);
            }
        }

        public static object GetLastActionItem(DependencyObject s)
        {
            return s?.GetValue(LastActionItemProperty);
        }

        public static void SetLastActionItem(DependencyObject s, object value)
        {
            s?.SetValue(LastActionItemProperty, value);
        }

        private static void OnDisableUnselectionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Only a real change of the flag runs this, so setting true twice does not add the
            // handler twice.
            if (sender is Selector selector)
            {
                if (args.NewValue is bool disableUnselection && disableUnselection)
                {
                    selector.SelectionChanged += OnSelectionChanged;
                }
                else
                {
                    selector.SelectionChanged -= OnSelectionChanged;
                }
            }
        }

        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is Selector selector)
            {
                // Restores the first removed item when a change leaves no SelectedValue and no
                // selected item.
                if (selector.SelectedValue == null && selector.SelectedItem == null && selector.HasItems && e.RemovedItems.Count > 0)
                {
                    // SetCurrentValue keeps any binding on SelectedValue in place. The HasItems
                    // test keeps an emptied list from getting its old item back.
                    selector.SetCurrentValue(Selector.SelectedValueProperty, e.RemovedItems[0]);
                }
            }
        }

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ListBox listBox)
            {
                // Detaching first means a new enumerable that replaces the old one never leaves
                // the handlers doubled. A null value leaves them detached.
                SubscribeUnsubscribe(listBox, false);
                if (e.NewValue is IEnumerable<object>)
                {
                    SubscribeUnsubscribe(listBox, true);
                }
            }
        }

        private static void ListBoxOnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ListBox listBox)
            {
                // A new DataContext detaches all three handlers. They come back only when
                // SelectedItems is set again, for example by a binding that delivers a new list.
                SubscribeUnsubscribe(listBox, false);
            }
        }

        private static void SubscribeUnsubscribe(ListBox listBox, bool subscribe)
        {
            if (subscribe)
            {
                listBox.PreviewMouseDown += ListBoxOnPreviewMouseDown;
                listBox.SelectionChanged += ListBoxSelectionChanged;
                listBox.DataContextChanged += ListBoxOnDataContextChanged;
            }
            else
            {
                listBox.PreviewMouseDown -= ListBoxOnPreviewMouseDown;
                listBox.SelectionChanged -= ListBoxSelectionChanged;
                listBox.DataContextChanged -= ListBoxOnDataContextChanged;
            }
        }

        private static void ListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listBox = (ListBox)sender;

            // SelectionChanged is routed and bubbles, so changes raised by selectors nested inside
            // the items are ignored here.
            if (e.OriginalSource is ListBox)
            {
                using (var reentryGuard = new ReentryGuard(sender, SelectedItemsProperty.Name))
                {
                    if (!reentryGuard.IsActive)
                    {
                        // A fresh List is stored each time, so the value always differs by
                        // reference and the bound source gets a snapshot rather than the live
                        // collection.
                        listBox.SetValue(SelectedItemsProperty, listBox.SelectedItems.OfType<object>().ToList());
                    }
                }
            }
        }

        private static void ListBoxOnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBox listBox && e.ChangedButton == MouseButton.Left)
            {
                // Walks up from the clicked visual to the nearest control or item container of
                // this list box, stopping at the list box itself.
                DependencyObject dependencyObject = FindNext(e.OriginalSource as DependencyObject, s => s is Control || IsListBoxItem(listBox, s));
                // Nothing found means the click hit empty space inside the list box, which clears
                // the selection.
                if (dependencyObject == null)
                {
                    SetSelectedItems(listBox, Array.Empty<object>());
                    listBox.Focus();
                    e.Handled = true;
                }
                else if (IsListBoxItem(listBox, dependencyObject))
                {
                    ListBoxItem item = (ListBoxItem)dependencyObject;
                    item.Focus();

                    // The container itself was clicked, so the event is always handled and the
                    // list box's own selection logic does not run.
                    SelectItem(listBox, item, null);

                    e.Handled = true;
                }
                else
                {
                    // Another control inside an item was clicked. Find its item, and leave the
                    // click to that control unless SelectItem reports a Ctrl or Shift action.
                    if (FindNext(dependencyObject, s => IsListBoxItem(listBox, s)) is ListBoxItem itemRoot)
                    {
                        bool handledSelection = SelectItem(listBox, itemRoot, dependencyObject);

                        e.Handled = handledSelection;

                        if (handledSelection)
                        {
                            itemRoot.Focus();
                        }
                    }
                }
            }
        }

        private static bool IsListBoxItem(ListBox listBox, DependencyObject dependencyObject)
        {
            // IndexFromContainer is negative for containers of other generators, so items of a
            // nested ListBox do not count.
            if (dependencyObject is ListBoxItem && listBox.ItemContainerGenerator.IndexFromContainer(dependencyObject) >= 0)
            {
                return true;
            }

            return false;
        }

        private static bool SelectItem(ListBox listBox, ListBoxItem item, DependencyObject control)
        {
            // The container's DataContext is the data item kept in SelectedItems.
            object toggleItem = item.DataContext;
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                List<object> selectedItems = GetSelectedItems(listBox).ToList();
                // Membership is tested with reference equality on object.
                if (selectedItems.Any(s => s == toggleItem))
                {
                    SetSelectedItems(listBox, selectedItems.Except(new[] { toggleItem }).ToList());
                }
                else
                {
                    SetSelectedItems(listBox, selectedItems.Concat(new[] { toggleItem }).ToList());
                }

                SetLastActionItem(listBox, toggleItem);

                return true;
            }

            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                object lastActionItem = GetLastActionItem(listBox);
                int start = listBox.Items.IndexOf(lastActionItem);
                if (start == -1)
                {
                    start = 0;
                }

                int end = listBox.Items.IndexOf(toggleItem);

                // Example: an anchor at index 5 and a click at index 2 give Skip(2).Take(4), which
                // selects indices 2 to 5. If the anchor is not found, the range starts at index 0.
                List<object> selectedItems = listBox.Items.OfType<object>().Skip(Math.Min(start, end)).Take(Math.Abs(start - end) + 1).ToList();
                SetSelectedItems(listBox, selectedItems);

                return true;
            }

            // Plain clicks move the anchor even when the selection below stays unchanged.
            SetLastActionItem(listBox, toggleItem);

            // With IgnoreSelectionWhenSelected on the clicked control, a click inside an already
            // selected item keeps a multi-selection intact.
            if (control != null && GetIgnoreSelectionWhenSelected(control) && GetSelectedItems(listBox).ToList().Contains(toggleItem))
            {
                return false;
            }

            SetSelectedItems(listBox, new[] { toggleItem });
            // Plain clicks return false so that a clicked inner control still receives its
            // mouse-down.
            return false;
        }

        private static DependencyObject FindNext(DependencyObject current, Func<DependencyObject, bool> func)
        {
            // Stops at the first ListBox, so the walk never goes past the list box being searched,
            // or past a nested one.
            while (current != null && !(current is ListBox))
            {
                // ScrollViewer is a Control and would otherwise match the Control test for clicks
                // on the list box's empty area.
                if (!(current is ScrollViewer) && func(current))
                {
                    return current;
                }

                current = VisualTreeHelper.GetParent(current);
            }

            return null;
        }
    }
}
