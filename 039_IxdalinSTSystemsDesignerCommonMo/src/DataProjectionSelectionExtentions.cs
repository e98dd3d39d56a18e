/*
 * Provides two attached behaviours for the projection data grid. IsCellFocused is set on a cell
 * and replaces that cell's adorners. When it becomes true, it asks the projection service to
 * select the cell and adds the drag-to-extend adorner if the selection succeeds. SyncSelection is
 * set on the grid and hooks its Loaded and SelectionChanged events. The service is synced when the
 * grid loads and is given each row selection change, after which the grid scrolls to keep the
 * returned node in view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    class DataProjectionSelectionExtentions
    {

        public static readonly DependencyProperty IsCellFocusedProperty =
            DependencyProperty.RegisterAttached("IsCellFocused", typeof(bool), typeof(DataProjectionSelectionExtentions), new UIPropertyMetadata(false, IsCellFocusedChanged));

        public static void SetIsCellFocused(DependencyObject element, bool value)
        {
            element.SetValue(IsCellFocusedProperty, value);
        }

        public static bool GetIsCellFocused(DependencyObject element)
        {
            return (bool)element.GetValue(IsCellFocusedProperty);
        }

        private static void IsCellFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cell = (DataGridCell)d;
            var property = cell.Column.Header as ProjectionColumn;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(cell);
            if (layer != null)
            {
                //remove adorner
                Adorner[] adorners = layer.GetAdorners(cell);
                // All adorners on the cell are removed on every change, so losing focus clears the
                // handle and gaining focus never stacks a second one.
                if (adorners != null)
                {
                    adorners.ForEach(r => layer.Remove(r));
                }
                //refresh adorner
                if ((bool)e.NewValue)
                {
                    // Offset 1 selects just this cell, the same starting extent the adorner uses.
                    if(property.Service.SetSelected((ProjectionItem)((DataGridCell)d).DataContext, property, 1))
                    {
                        // Read-only property columns are still selected but get no drag handle.
                        if (((cell.Column.Header as ProjectionColumnProperty)?.Property.Definition.TemplateDefinition.DataProjectionTemplate ?? string.Empty) == "ProjectionReadOnlyProperty")
                        {
                            return;
                        }
                        DataProjectionSelectionAdorner adorner = new DataProjectionSelectionAdorner(cell, property);
                        layer.Add(adorner);
                    }
                }
            }
        }

        public static readonly DependencyProperty SyncSelectionProperty =
            DependencyProperty.RegisterAttached("SyncSelection", typeof(bool), typeof(DataProjectionSelectionExtentions), new UIPropertyMetadata(false, SyncSelectionChanged));

        public static bool GetSyncSelection(DependencyObject element)
        {
            return (bool)element.GetValue(SyncSelectionProperty);
        }

        public static void SetSyncSelection(DependencyObject element, bool value)
        {
            element.SetValue(SyncSelectionProperty, value);
        }

        private static void SyncSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The events are hooked only when the value becomes true.
            if ((bool)e.NewValue)
            {
                var grid = (DataGrid)d;
                grid.SelectionChanged += Grid_SelectionChanged;
                grid.Loaded += SyncSelection;
            }
        }

        private static void SyncSelection(object sender, EventArgs e)
        {
            var projection = (IDataProjectionService)((DataGrid)sender).DataContext;
            projection.SyncSelection();
        }

        private static void Grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid grid = (DataGrid)sender;
            // SelectionChanged is a bubbling routed event, so this check ignores selection changes
            // raised by controls inside the grid's cells and handles only the grid's own.
            if (sender == e.OriginalSource)
            {
                var node = ((IDataProjectionService)((DataGrid)sender).DataContext).SetSelected(e.AddedItems, e.RemovedItems);

                // scroll datagrid if selected item is not visible
                if (node != null)
                {
                    // The scroll viewer and rows presenter are found by fixed child positions in
                    // the grid's visual tree, so a different grid template changes what these
                    // calls reach.
                    ScrollViewer sv = VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(grid, 0), 0) as ScrollViewer;
                    DataGridRowsPresenter dataGridPresenter = (DataGridRowsPresenter)VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(VisualTreeHelper.GetChild(sv, 0), 2), 0), 0);

                    int index = grid.Items.IndexOf(node);

                    // The presenter height divided by 26 and truncated, so a presenter 260 high
                    // gives 10.
                    int visibleRowCount = (int)(dataGridPresenter.ActualHeight / 26);

                    // is item vertically visible
                    if (index != -1 && sv.ComputedVerticalScrollBarVisibility == System.Windows.Visibility.Visible)
                    {
                        if (index < sv.ContentVerticalOffset)
                        {
                            sv.ScrollToVerticalOffset(index);
                        }
                        else if (index > sv.ContentVerticalOffset + visibleRowCount)
                        {
                            sv.ScrollToVerticalOffset(index - visibleRowCount + 1);
                        }
                    }
                }
            }
        }
    }
}
