/*
 * When Enable is true on a DataGrid, the selected item is kept in view after the user sorts a
 * column. The Sorting handler captures the current selection and queues ScrollIntoView on the
 * dispatcher, so the scroll runs after the sort has reordered the rows rather than during the
 * Sorting event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class DataGridScrollAfterSortingBehavior : DependencyObject
    {
        /// <summary>
        /// The default is null; true subscribes the sort handler, and false or null unsubscribes
        /// it.
        /// </summary>
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable",
                typeof(bool?),
                typeof(DataGridScrollAfterSortingBehavior),
                new PropertyMetadata(null, OnEnablePropertyChangedCallback));

        public static void SetEnable(DependencyObject obj, object value)
        {
            obj?.SetValue(EnableProperty, value);
        }

        public static bool? GetEnable(DependencyObject obj)
        {
            return obj?.GetValue(EnableProperty) as bool?;
        }

        private static void OnEnablePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is DataGrid dataGrid))
            {
                return;
            }

            var newValue = (bool?) e.NewValue;
            // The dependency property system skips the callback when the same value is set again,
            // so setting true twice does not subscribe twice.
            if (newValue == true)
            {
                dataGrid.Sorting += DataGridSorting;
            }
            else
            {
                dataGrid.Sorting -= DataGridSorting;
            }
        }

        private static void DataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            var dataGrid = sender as DataGrid;
            var selectingItem = dataGrid?.SelectedItem;
            // When nothing is selected, sorting leaves the scroll position alone.
            if (selectingItem != null)
            {
                dataGrid.Dispatcher.InvokeAsync((Action)(() =>
                {
                    dataGrid.ScrollIntoView(selectingItem);
                }));
            }
        }
    }
}
