/*
 * Lets XAML bind a DataGrid's columns to an observable collection of projection columns through an
 * attached property. When the property changes, the grid is unhooked from the old collection and
 * its columns are cleared. It is then rebuilt from the new collection and subscribed to that
 * collection's change events. A static map from each collection to its grid lets the one shared
 * change handler find the grid to update. Add, Remove, Replace, Move and Reset changes are then
 * applied to the columns one at a time instead of rebuilding the whole grid.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Collections;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    class DataProjectionExtensions
    {
        /// <summary>
        /// Registered under the name Columns, so XAML uses the Columns attachment while code goes
        /// through SetColumns and GetColumns; the callback runs on every change of value.
        /// </summary>
        public static readonly DependencyProperty BindableColumnsProperty =
           DependencyProperty.RegisterAttached(
               "Columns",                     // property name
               typeof(ObservableCollection<ProjectionColumn>),    // property type
               typeof(DataProjectionExtensions),
               new UIPropertyMetadata(null, new PropertyChangedCallback(ColumnsPropertyChanged)));

        public static void SetColumns(DependencyObject element, ObservableCollection<ProjectionColumn> value)
        {
            element.SetValue(BindableColumnsProperty, value);
        }
        public static ObservableCollection<ProjectionColumn> GetColumns(DependencyObject element)
        {
            return (ObservableCollection<ProjectionColumn>)element.GetValue(BindableColumnsProperty);
        }

        /// <summary>
        /// Clears the grid first so the result holds exactly one column per item, and a null list
        /// leaves the grid with no columns. Every item must be a ProjectionColumn or the cast
        /// throws.
        /// </summary>
        private static void RecreateColumns(DataGrid dataGrid, IEnumerable columns)
        {
            dataGrid.Columns.Clear();
            if (columns != null)
            {
                foreach (var v in columns)
                {
                    dataGrid.Columns.Add(CreateColumn((ProjectionColumn)v, dataGrid));
                }
            }
        }
        /// <summary>
        /// The grid of each bound collection; collection changes are applied to the grid recorded
        /// for the collection that raised them.
        /// </summary>
        static readonly Dictionary<object, DataGrid> _grids = new Dictionary<object, DataGrid>();

        /// <summary>
        /// The header holds the projection column object itself, so code working with a column can
        /// read it back from Column.Header. Property columns take their width from the property's
        /// template definition, and any other column is 250 wide.
        /// </summary>
        private static DataGridColumn CreateColumn(ProjectionColumn pd, DataGrid grid)
        {
            DataGridTemplateColumn column = new DataGridTemplateColumn();
            column.Header = pd;
            if (pd is ProjectionColumnProperty pp)
            {                
                column.Width = pp.Property.Definition.TemplateDefinition.DataProjectionWidth;
            }
            else
            {
                column.Width = 250;
            }
            return column;
        }

        private static void ColumnsPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var source_ = source as DataGrid;
            var oldValue = e.OldValue as ObservableCollection<ProjectionColumn>;
            var newValue = e.NewValue as ObservableCollection<ProjectionColumn>;

            // Unsubscribing and dropping the map entry stops the old collection from driving this
            // grid once it has been replaced.
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= Columns_CollectionChanged;
                _grids.Remove(oldValue);
            }

            source_.Columns.Clear();

            if (newValue != null)
            {
                // The map entry is written before subscribing, so the change handler can find the
                // grid for this collection as soon as events arrive.
                _grids[newValue] = source_;
                RecreateColumns(source_, newValue);
                newValue.CollectionChanged += Columns_CollectionChanged;
            }
        }

        private static void Columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs ea)
        {
            // The grid is looked up by the collection that raised the event, and a collection not
            // in the map throws here.
            var grid = _grids[sender];
            if (ea.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                // The grid is rebuilt from the event's NewItems; when that is null the grid is
                // just cleared.
                RecreateColumns(grid, ea.NewItems);
                return;
            }
            switch (ea.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var pd in ea.NewItems)
                    {
                        grid.Columns.Insert(ea.NewStartingIndex, CreateColumn((ProjectionColumn)pd, grid));
                    }
                    return;
                case NotifyCollectionChangedAction.Replace:
                    grid.Columns[ea.NewStartingIndex] = CreateColumn((ProjectionColumn)ea.NewItems[0], grid);
                    return;
                case NotifyCollectionChangedAction.Move:
                    grid.Columns.Move(ea.OldStartingIndex, ea.NewStartingIndex);
                    return;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var pd in ea.OldItems)
                    {
                        var propertyDescriptor = (ProjectionColumn)pd;
                        // Each removed item removes the column at OldStartingIndex, because later
                        // columns shift down one place after every removal; removing two items
                        // from index 3 removes the column at 3 twice.
                        grid.Columns.RemoveAt(ea.OldStartingIndex);
                    }
                    return;
            }
        }
    }
}
