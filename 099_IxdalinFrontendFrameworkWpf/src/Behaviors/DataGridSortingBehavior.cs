using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Allows a <see cref="DataGrid"/> to be sored by a certain column at start-up and after data-changes.
    /// </summary>
    public class DataGridSortingBehavior : DependencyObject
    {
        /// <summary>
        /// A dependency property for default column the <see cref="DataGrid"/> is sorted by.
        /// </summary>
        public static readonly DependencyProperty DefaultColumnProperty =
            DependencyProperty.RegisterAttached("DefaultColumn", typeof(string), typeof(DataGridSortingBehavior), new PropertyMetadata(null, OnDefaultColumnPropertyChangedCallback));

        /// <summary>
        /// A dependency property for sort direction of the <see cref="DataGrid"/>.
        /// </summary>
        public static readonly DependencyProperty SortDirectionProperty =
            DependencyProperty.RegisterAttached("SortDirection", typeof(ListSortDirection?), typeof(DataGridSortingBehavior), new PropertyMetadata(ListSortDirection.Ascending));

        /// <summary>
        /// Sets a value for <see cref="DefaultColumnProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="value">A column name to use as default sorting column.</param>
        public static void SetDefaultColumn(DependencyObject obj, object value)
        {
            // SetValue checks the type at run time, so a value that is neither a string nor null
            // throws there rather than failing at compile time.
            obj?.SetValue(DefaultColumnProperty, value);
        }

        /// <summary>
        /// Gets a value for <see cref="DefaultColumnProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <returns>The name of the default column uses for sorting.</returns>
        public static string GetDefaultColumn(DependencyObject obj)
        {
            return obj?.GetValue(DefaultColumnProperty) as string;
        }

        /// <summary>
        /// Sets a value for <see cref="SortDirectionProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="value">Sort direction to use for sorting.</param>
        public static void SetSortDirection(DependencyObject obj, object value)
        {
            // Must be a ListSortDirection or null. The object parameter defers any type mismatch
            // to SetValue, which throws.
            obj?.SetValue(SortDirectionProperty, value);
        }

        /// <summary>
        /// Gets a value for <see cref="SortDirectionProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <returns>The sort direction used for sorting.</returns>
        public static ListSortDirection? GetSortDirection(DependencyObject obj)
        {
            // Null when the property was explicitly set to null. An unset property reads as the
            // Ascending default.
            return obj?.GetValue(SortDirectionProperty) as ListSortDirection?;
        }

        /// <summary>
        /// Gets called when the value for <see cref="DefaultColumnProperty"/> dependency property changed.
        /// </summary>
        /// <param name="d">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnDefaultColumnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as DataGrid;
            var dpd =
                DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(DataGrid));
            // Targets that are not grids keep the attached value but get no listener.
            if (grid == null || dpd == null) return; // do nothing when value is null.

            // register/un-register for changes in data
            if (e.OldValue != null)
            {
                dpd.RemoveValueChanged(grid, OnDataChanged);
                grid.Loaded -= OnGridLoaded;
                grid.Unloaded -= OnGridUnloaded;
            }
            // OnDataChanged is a static method, so remove and add use equal delegates. Changing
            // the column from "Name" to "Date" leaves one subscription, and clearing it to null
            // leaves none.
            if (e.NewValue != null)
            {
                dpd.AddValueChanged(grid, OnDataChanged);
                grid.Loaded += OnGridLoaded;
                grid.Unloaded += OnGridUnloaded;
            }
        }

        private static void OnGridLoaded(object sender, RoutedEventArgs e)
        {
            var dpd = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(DataGrid));
            if (dpd == null) return;
            dpd.RemoveValueChanged(sender, OnDataChanged);
            dpd.AddValueChanged(sender, OnDataChanged);
        }

        private static void OnGridUnloaded(object sender, RoutedEventArgs e)
        {
            var dpd = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(DataGrid));
            dpd?.RemoveValueChanged(sender, OnDataChanged);
        }

        /// <summary>
        /// Gets called when the source of the <see cref="DataGrid"/> changes.
        /// </summary>
        /// <param name="sender">Reference to a <see cref="DataGrid"/>.</param>
        /// <param name="e">Event arguments.</param>
        private static void OnDataChanged(object sender, System.EventArgs e)
        {
            DataGrid grid = sender as DataGrid;
            if (grid == null) return; // do nothing when value is null.

            // read values to reduce on method calls.
            string columnName = GetDefaultColumn(grid);
            // A null direction clears the column's sort direction.
            ListSortDirection? direction = GetSortDirection(grid);

            // Matches on SortMemberPath, not on the header, with case-sensitive ordinal equality.
            // The first match wins, and no match leaves every column unchanged.
            var sortColumn = grid.Columns.FirstOrDefault(c => c.SortMemberPath == columnName);
            if (sortColumn != null)
            {
                sortColumn.SortDirection = direction;
                grid.Items.SortDescriptions.Clear();
                if (direction.HasValue)
                    grid.Items.SortDescriptions.Add(new SortDescription(sortColumn.SortMemberPath, direction.Value));
            }
        }
    }
}
