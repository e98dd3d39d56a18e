using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Defines attached dependency properties aggregating the selected item in <see cref="TreeView"/>.
    /// </summary>
    public class TreeViewExtension : DependencyObject
    {
        /// <summary>
        /// Identifies the SelectedItem attached property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(TreeViewExtension), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Identifies the ObserveSelectedItem attached property.
        /// </summary>
        public static readonly DependencyProperty ObserveSelectedItemProperty = DependencyProperty.RegisterAttached(
            "ObserveSelectedItem",
            typeof(bool),
            typeof(TreeViewExtension),
            new PropertyMetadata(false, OnObserveSelectedItemPropertyValueChanged));

        #region Public

        /// <summary>
        /// Sets the <see cref="SelectedItemProperty"/> property.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        public static void SetSelectedItem(DependencyObject sender, object value)
        {
            sender?.SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="SelectedItemProperty"/> property.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        /// <returns>Returns the selected item of the specified <see cref="TreeView"/>.</returns>
        public static object GetSelectedItem(DependencyObject sender)
        {
            return sender?.GetValue(SelectedItemProperty);
        }

        /// <summary>
        /// Sets the <see cref="ObserveSelectedItemProperty"/> property.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        public static void SetObserveSelectedItem(DependencyObject sender, bool value)
        {
            sender?.SetValue(ObserveSelectedItemProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="ObserveSelectedItemProperty"/> property.
        /// </summary>
        /// <param name="sender">The dependency object on which the property is accessed.</param>
        /// <returns>Returns true, if the specified <see cref="TreeView"/> is observing the selected item otherwise false.</returns>
        public static bool GetObserveSelectedItem(DependencyObject sender)
        {
            return sender?.GetValue(ObserveSelectedItemProperty) as bool? == true;
        }
        #endregion

        #region Private

        /// <summary>
        /// Occurs when the <see cref="ObserveSelectedItemProperty"/> property value has changed.
        /// </summary>
        private static void OnObserveSelectedItemPropertyValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (!(sender is TreeView treeView))
            {
                return;
            }

            if (args.NewValue as bool? == true)
            {
                // Selection flows from the tree into SelectedItem through SelectedItemChanged. The
                // generator hook applies a bound value back to the tree once containers exist.
                treeView.SelectedItemChanged += OnTreeSelectedItemChanged;
                treeView.ItemContainerGenerator.StatusChanged += ItemContainerGeneratorOnStatusChanged;
            }
            else
            {
                treeView.SelectedItemChanged -= OnTreeSelectedItemChanged;
                treeView.ItemContainerGenerator.StatusChanged -= ItemContainerGeneratorOnStatusChanged;
            }
        }

        private static void ItemContainerGeneratorOnStatusChanged(object sender, EventArgs e)
        {
            var itemContainerGenerator = sender as ItemContainerGenerator;
            // Work is done only once containers are generated, because ContainerFromItem returns
            // null before that.
            if (itemContainerGenerator?.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                foreach (var item in itemContainerGenerator.Items)
                {
                    var itemContainer = itemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                    if (itemContainer != null)
                    {
                        // Each child generator is hooked so that deeper levels are handled as they
                        // get generated. Removing first keeps the handler from being added more
                        // than once per container.
                        itemContainer.ItemContainerGenerator.StatusChanged -= ItemContainerGeneratorOnStatusChanged;
                        itemContainer.ItemContainerGenerator.StatusChanged += ItemContainerGeneratorOnStatusChanged;
                        // The comparison uses reference equality against the container's
                        // DataContext, so the bound value must be the same instance as the data
                        // item.
                        if (GetSelectedItem(FindTree(itemContainer)) == itemContainer.DataContext)
                        {
                            itemContainer.IsSelected = true;
                        }
                    }
                }
            }
        }

        private static TreeView FindTree(TreeViewItem item)
        {
            var parent = item as DependencyObject;
            // This walks the visual tree, so the container must already be attached below its
            // TreeView for the lookup to succeed.
            while (parent != null)
            {
                if (parent is TreeView tree)
                {
                    return tree;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;
        }

        private static void OnTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // For data-bound trees NewValue is the data item, not the TreeViewItem, which matches
            // the DataContext comparison above.
            SetSelectedItem(sender as DependencyObject, e.NewValue);
        }
        #endregion
    }
}
