using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Represents the multiple selection support for a treeview control.
    /// </summary>
    public class TreeViewMultipleSelectionBehavior : DependencyObject
    {
        #region Public Static Members

        /// <summary>
        /// Identifies the IsMultiSelectionActive attached property.
        /// </summary>
        public static readonly DependencyProperty IsMultiSelectionActiveProperty =
            DependencyProperty.RegisterAttached("IsMultiSelectionActive", typeof(bool), typeof(TreeViewMultipleSelectionBehavior), new PropertyMetadata(false, OnMultiSelectionActivePropertyChanged));

        /// <summary>
        /// Identifies the IsItemSelected attached property.
        /// </summary>
        public static readonly DependencyProperty IsItemSelectedProperty =
            DependencyProperty.RegisterAttached("IsItemSelected", typeof(bool), typeof(TreeViewMultipleSelectionBehavior), new PropertyMetadata(false, OnIsItemSelectedPropertyChanged));

        /// <summary>
        /// Identifies the SelectedItems attached property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems", typeof(IList), typeof(TreeViewMultipleSelectionBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Private anchor for Shift ranges. It holds the container of the last single or Ctrl
        /// selection and is never exposed to bindings.
        /// </summary>
        private static readonly DependencyProperty LastSelectedItemProperty =
            DependencyProperty.RegisterAttached("LastSelectedItem", typeof(TreeViewItem), typeof(TreeViewMultipleSelectionBehavior),new PropertyMetadata(null));

        /// <summary>
        /// Gets the <see cref="IsMultiSelectionActiveProperty"/> property.
        /// </summary>
        public static bool GetIsMultiSelectionActive(TreeView treeView)
        {
            return (bool)(treeView?.GetValue(IsMultiSelectionActiveProperty) ?? false);
        }

        /// <summary>
        /// Sets the <see cref="IsMultiSelectionActiveProperty"/> property.
        /// </summary>
        public static void SetIsMultiSelectionActive(TreeView treeView, bool value)
        {
            treeView?.SetValue(IsMultiSelectionActiveProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="IsItemSelectedProperty"/> property.
        /// </summary>
        public static bool GetIsItemSelected(TreeViewItem treeViewItem)
        {
            return (bool)(treeViewItem?.GetValue(IsItemSelectedProperty) ?? false);
        }

        /// <summary>
        /// Sets the <see cref="IsItemSelectedProperty"/> property.
        /// </summary>
        public static void SetIsItemSelected(TreeViewItem treeViewItem, bool value)
        {
            if (treeViewItem != null)
            {
                // The attached flag and the native IsSelected are kept in step. Native TreeView
                // selection is single, so among several selected items the last one set holds
                // native selection.
                treeViewItem.SetValue(IsItemSelectedProperty, value);
                treeViewItem.IsSelected = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="SelectedItemsProperty"/> property.
        /// </summary>
        public static IList GetSelectedItems(TreeView treeView)
        {
            return (IList)treeView?.GetValue(SelectedItemsProperty);
        }

        /// <summary>
        /// Sets the <see cref="SelectedItemsProperty"/> property.
        /// </summary>
        public static void SetSelectedItems(TreeView treeView, IList value)
        {
            treeView?.SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="LastSelectedItemProperty"/> property.
        /// </summary>
        private static TreeViewItem GetLastSelectedItem(TreeView treeView)
        {
            return (TreeViewItem)treeView?.GetValue(LastSelectedItemProperty);
        }

        /// <summary>
        /// Sets the <see cref="LastSelectedItemProperty"/> property.
        /// </summary>
        private static void SetLastSelectedItem(TreeView treeView, TreeViewItem value)
        {
            treeView?.SetValue(LastSelectedItemProperty, value);
        }

        /// <summary>
        /// Occurs when the <see cref="IsMultiSelectionActiveProperty"/> property gets changed.
        /// </summary>
        private static void OnMultiSelectionActivePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TreeView treeView)
            {
                // if multiple selection is active listen to MouseButtonDown and MouseButtonUp events;
                // otherwise ignore all child events
                if (e.NewValue is bool value && value)
                {
                    // Passing true for handledEventsToo is needed because tree view items mark
                    // mouse-down as handled, and without it these handlers would not run for item
                    // clicks.
                    treeView.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnTreeViewItemButtonDown), true);
                    treeView.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnTreeViewItemButtonUp), true);
                }
                else
                {
                    // RemoveHandler matches by target and method, so a new delegate instance
                    // removes the one added earlier.
                    treeView.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnTreeViewItemButtonDown));
                    treeView.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnTreeViewItemButtonUp));
                }
            }
        }

        /// <summary>
        /// Occurs when the <see cref="IsItemSelectedProperty"/> property gets changed.
        /// </summary>
        private static void OnIsItemSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TreeViewItem treeViewItem)
            {
                var parentTreeView = FindTreeView(treeViewItem);
                if (parentTreeView != null)
                {
                    var selectedItems = GetSelectedItems(parentTreeView);
                    if (selectedItems != null)
                    {
                        // The list receives the item's Header, which for data-bound trees is the
                        // data item. The change callback runs only on a real change, so the same
                        // item is not added twice in a row.
                        if (GetIsItemSelected(treeViewItem))
                        {
                            selectedItems.Add(treeViewItem.Header);
                        }
                        else
                        {
                            selectedItems.Remove(treeViewItem.Header);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when a button is pressed while one or multiple tree view items are focused.
        /// </summary>
        /// <param name="sender">The treeview.</param>
        /// <param name="e">The button event args.</param>
        private static void OnTreeViewItemButtonDown(object sender, MouseButtonEventArgs e)
        {
            var treeViewItem = FindTreeViewItem(e.OriginalSource as DependencyObject);
            if (treeViewItem == null)
            {
                return;
            }

            if (sender is TreeView treeView)
            {
                //CTRL is pressed >> selection of multiple items
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    SelectMultipleItemsRandomly(treeView, treeViewItem);
                }
                //SHIFT is pressed >> continuous selection of multiple items
                else if (Keyboard.Modifiers == ModifierKeys.Shift)
                {
                    SelectMultipleItemsContinuously(treeView, treeViewItem);
                }
                //Neither CTRL nor SHIFT is pressed >> select the clicked item
                else
                {
                    // Mouse-down without modifiers only adds the clicked item. Clearing the others
                    // happens on release.
                    SelectSingleItem(treeView, treeViewItem);
                }
            }
        }

        /// <summary>
        /// Occurs when a button is released and this treeview tem is focused.
        /// </summary>
        /// <param name="sender">The treeview.</param>
        /// <param name="e">The mouse button event args.</param>
        private static void OnTreeViewItemButtonUp(object sender, MouseButtonEventArgs e)
        {
            var treeViewItem = FindTreeViewItem(e.OriginalSource as DependencyObject);
            if (treeViewItem == null)
            {
                return;
            }

            // On release without modifiers everything is cleared and the clicked item is
            // reselected. This makes a plain click end with exactly one selected item.
            if (sender is TreeView treeView && Keyboard.Modifiers == ModifierKeys.None)
            {
                UnselectAll(treeView);
                SelectSingleItem(treeView, treeViewItem);
            }
        }

        /// <summary>
        /// Selects the specified tree view item.
        /// </summary>
        /// <param name="treeView">The tree view.</param>
        /// <param name="treeViewItem">The tree view item.</param>
        private static void SelectSingleItem(TreeView treeView, TreeViewItem treeViewItem)
        {
            SetIsItemSelected(treeViewItem, true);
            SetLastSelectedItem(treeView, treeViewItem);
        }

        /// <summary>
        /// Deselects all items of the specified items control recursively.
        /// </summary>
        /// <param name="itemsControl">The items control.</param>
        private static void UnselectAll(ItemsControl itemsControl)
        {
            if (itemsControl != null)
            {
                // ContainerFromIndex returns null for containers not yet generated, such as
                // children of collapsed nodes, so those items are skipped and keep their state.
                for (var i = 0; i < itemsControl.Items.Count; i++)
                {
                    if (itemsControl.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem treeViewItem)
                    {
                        SetIsItemSelected(treeViewItem, false);
                        UnselectAll(treeViewItem);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the specified treeview item. If more than one item is selected then the previously selected items remain selected.
        /// </summary>
        /// <param name="treeView">The tree view.</param>
        /// <param name="treeViewItem">The tree view item.</param>
        private static void SelectMultipleItemsRandomly(TreeView treeView, TreeViewItem treeViewItem)
        {
            // Ctrl-click toggles the item.
            SetIsItemSelected(treeViewItem, !GetIsItemSelected(treeViewItem));

            // The anchor is set only when none exists, and it is cleared once the selected list
            // becomes empty.
            if (GetLastSelectedItem(treeView) == null)
            {
                if (GetIsItemSelected(treeViewItem))
                {
                    SetLastSelectedItem(treeView, treeViewItem);
                }
            }
            else
            {
                var selectedItems = GetSelectedItems(treeView);
                if (selectedItems != null && selectedItems.Count == 0)
                {
                    SetLastSelectedItem(treeView, null);
                }
            }
        }

        /// <summary>
        /// Selects items of the specified treeview contnously starting from the last to the specified item. In doubt the previously selected items will get discarded.
        /// </summary>
        /// <param name="treeView">The tree view.</param>
        /// <param name="treeViewItem">The tree view item.</param>
        private static void SelectMultipleItemsContinuously(TreeView treeView, TreeViewItem treeViewItem)
        {
            // Without an anchor, Shift-click does nothing.
            var lastSelectedItem = GetLastSelectedItem(treeView);
            if (lastSelectedItem != null)
            {
                if (lastSelectedItem == treeViewItem)
                {
                    // special case: only one item to select
                    SelectSingleItem(treeView, treeViewItem);
                }
                else
                {
                    // get all items and deselect all existing selections
                    var index = new List<TreeViewItem>();
                    GetAllTreeViewItems(treeView, index);
                    if (!index.Contains(lastSelectedItem))
                    {
                        // a stale anchor counts as no anchor
                        SetLastSelectedItem(treeView, null);
                        return;
                    }
                    UnselectAll(treeView);

                    // select the continuously range
                    var selecting = false;
                    // Items are in depth-first visual order, and passing either endpoint flips the
                    // selecting state, so the range is inclusive in both directions. Example:
                    // items A, B, C, D with anchor B and click on D select B, C and D. The anchor
                    // itself is not moved.
                    foreach (var item in index)
                    {
                        if (item == treeViewItem || item == lastSelectedItem)
                        {
                            selecting = !selecting;
                            SetIsItemSelected(item, true);
                        }
                        else if (selecting)
                        {
                            SetIsItemSelected(item, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets all treeview items recursively of the specified items control.
        /// </summary>
        /// <param name="itemsControl">The items control.</param>
        /// <param name="allItems">All children.</param>
        private static void GetAllTreeViewItems(ItemsControl itemsControl, ICollection<TreeViewItem> allItems)
        {
            // Only generated containers are collected, so items under collapsed nodes are not part
            // of a Shift range.
            for (var i = 0; i < itemsControl.Items.Count; i++)
            {
                if (itemsControl.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem treeViewItem)
                {
                    allItems.Add(treeViewItem);
                    GetAllTreeViewItems(treeViewItem, allItems);
                }
            }
        }

        /// <summary>
        /// Finds the parent tree view.
        /// </summary>
        private static TreeView FindTreeView(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
            {
                return null;
            }

            if (dependencyObject is TreeView treeView)
            {
                return treeView;
            }

            return FindTreeView(System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject));
        }

        /// <summary>
        /// Finds the owning tree view item.
        /// </summary>
        private static TreeViewItem FindTreeViewItem(DependencyObject dependencyObject)
        {
            if (dependencyObject == null)
            {
                return null;
            }

            if (dependencyObject is TreeViewItem treeViewItem)
            {
                return treeViewItem;
            }

            return FindTreeViewItem(System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject));
        }
        #endregion
    }
}
