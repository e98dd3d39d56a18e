using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Behavior for binding sorting behavior
    /// to ListView
    /// </summary>
    public class ListViewSortingBehavior
    {
        /// <summary>
        /// Dependency Property backing accessors
        /// </summary>
        public static readonly DependencyProperty IsSortingEnabledProperty =
            DependencyProperty.RegisterAttached("IsSortingEnabled", typeof(bool),
            typeof(ListViewSortingBehavior), new PropertyMetadata(false, OnIsSortingEnabledChanged));

        /// <summary>
        /// Sets IsSortingEnabled value for supplied obj
        /// </summary>
        /// <param name="obj">object to set the IsSortingEnabled property true or false</param>
        /// <param name="value">value of IsSortingEnabled to set</param>
        public static void SetIsSortingEnabled(DependencyObject obj, bool value)
        {
            obj?.SetValue(IsSortingEnabledProperty, value);
        }

        /// <summary>
        /// Returns if sorting is enabled for supplied obj
        /// </summary>
        /// <param name="obj">target object</param>
        /// <returns>true if IsSortingEnabled is true, false otherwise</returns>
        public static bool GetIsSortingEnabled(DependencyObject obj)
        {
            object isSortingEnabled = obj?.GetValue(IsSortingEnabledProperty);
            return isSortingEnabled is bool && (bool)isSortingEnabled;
        }

        /// <summary>
        /// Handle attached property change 
        /// </summary>
        /// <param name="d">sender of the event</param>
        /// <param name="e">event arguments</param>
        private static void OnIsSortingEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property works only when attached to a GridViewColumnHeader, typically through a
            // header style. On other elements it is ignored.
            var headerItem = d as GridViewColumnHeader;

            if (headerItem != null)
            {
                // Setting the property to true twice adds the handler twice, which would toggle
                // the sort twice per click.
                if (e.NewValue is bool && (bool)e.NewValue)
                {
                    headerItem.Click += OnHeaderClick;
                }
                else
                {
                    headerItem.Click -= OnHeaderClick;
                }
            }
        }

        /// <summary>
        /// Event handler for the header click action
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="e">The event that is triggered</param>
        private static void OnHeaderClick(object sender, RoutedEventArgs e)
        {
            var routedEventArgs = sender as GridViewColumnHeader;

            if (routedEventArgs == null)
            {
                return;
            }

            // Only columns with a plain DisplayMemberBinding can be sorted. Columns that use a
            // cell template are skipped.
            var binding = routedEventArgs.Column?.DisplayMemberBinding as Binding;
            if (binding == null)
            {
                return;
            }

            var field = binding.Path.Path;
            var items = UiUtils.FindParent<ListView>(routedEventArgs)?.Items;
            if (items == null || string.IsNullOrEmpty(field))
            {
                return;
            }

            var direction = ListSortDirection.Ascending;
                
            // Only the first sort description is examined. Clicking the same ascending column
            // flips it to descending, while any other case, such as a new column or a descending
            // one, restarts at ascending.
            if (items.SortDescriptions.Count > 0)
            {
                var prevDescription = items.SortDescriptions[0];
                if (prevDescription.PropertyName == field
                    && prevDescription.Direction == ListSortDirection.Ascending)
                {
                    direction = ListSortDirection.Descending;
                }
                else
                {
                    direction = ListSortDirection.Ascending;
                }
                // All existing sorts are cleared, so sorting is always by a single column.
                items.SortDescriptions.Clear();
            }
                
            // The binding path is used as the sort property name, so nested paths depend on the
            // view's support for them.
            items.SortDescriptions.Add(new SortDescription(field, direction));
        }
    }
}
