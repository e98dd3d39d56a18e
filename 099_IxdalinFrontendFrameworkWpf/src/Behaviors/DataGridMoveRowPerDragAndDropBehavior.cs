/*
 * Lets a user reorder the rows of a DataGrid by dragging with the left mouse button, and passes
 * each finished move to a bound command. Setting MoveRowCommand on a DataGrid hooks four mouse
 * handlers. MouseMove with the button pressed starts a drag on the row under the pointer.
 * PreviewMouseMove then tracks whether the pointer is above or below that row. Releasing the
 * button over a row ends the drag and hands the dragged and target items to the command. All drag
 * state is kept in attached properties on the grid itself, so each grid tracks its own drag, and
 * every handler ignores read-only grids.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public static class DataGridMoveRowPerDragAndDropBehavior
    {
        /// <summary>
        /// Because this property inherits, descendants can read the command too, but the change
        /// callback only wires handlers when the object is a DataGrid.
        /// </summary>
        public static readonly DependencyProperty MoveRowCommandProperty =
            DependencyProperty.RegisterAttached(
                "MoveRowCommand",
                typeof(ICommand),
                typeof(DataGridMoveRowPerDragAndDropBehavior),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.Inherits,
                    OnMoveRowCommandPropertyChanged));

        public static readonly DependencyProperty MoveRowOneUpDownCommandProperty =
            DependencyProperty.RegisterAttached(
                "MoveRowOneUpDownCommand",
                typeof(ICommand),
                typeof(DataGridMoveRowPerDragAndDropBehavior),
                new FrameworkPropertyMetadata(
                    null,
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// This is true from the start of a drag until release over a row or the mouse leaving the
        /// grid, and it inherits so row and cell styles can react to it.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty =
            DependencyProperty.RegisterAttached(
                "IsDragging",
                typeof(bool),
                typeof(DataGridMoveRowPerDragAndDropBehavior),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// This is set on the dragged DataGridRow container, not on the grid, so a row style can
        /// mark the row being moved.
        /// </summary>
        public static readonly DependencyProperty IsDraggedProperty =
            DependencyProperty.RegisterAttached(
                "IsDragged",
                typeof(bool),
                typeof(DataGridMoveRowPerDragAndDropBehavior),
                new FrameworkPropertyMetadata(
                    false));

        /// <summary>
        /// A value of -1 means no row has been recorded as the drag source.
        /// </summary>
        public static readonly DependencyProperty DraggedIndexProperty =
            DependencyProperty.RegisterAttached(
                "DraggedIndex",
                typeof(int),
                typeof(DataGridMoveRowPerDragAndDropBehavior),
                new FrameworkPropertyMetadata(
                    -1));

        /// <summary>
        /// During a drag this is -1 when the pointer is over a row above the dragged one, 1 below
        /// it, and 0 on the dragged row itself.
        /// </summary>
        public static readonly DependencyProperty DraggingUpDownProperty =
            DependencyProperty.RegisterAttached(
                "DraggingUpDown",
                typeof(int),
                typeof(DataGridMoveRowPerDragAndDropBehavior),
                new FrameworkPropertyMetadata(
                    0,
                    FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// This cursor is assigned to the grid while a drag is active and is replaced by Arrow when
        /// the drag ends.
        /// </summary>
        public static readonly DependencyProperty DragCursorProperty =
            DependencyProperty.RegisterAttached(
                "DragCursor",
                typeof(Cursor),
                typeof(DataGridMoveRowPerDragAndDropBehavior),
                new FrameworkPropertyMetadata(Cursors.Hand));

        public static void SetMoveRowCommand(DependencyObject s, object value)
        {
            s?.SetValue(MoveRowCommandProperty, value);
        }

        public static ICommand GetMoveRowCommand(DependencyObject s)
        {
            // A null object yields a null command instead of throwing.
            return (ICommand) s?.GetValue(MoveRowCommandProperty);
        }

        public static void SetMoveRowOneUpDownCommand(DependencyObject s, object value)
        {
            s?.SetValue(MoveRowOneUpDownCommandProperty, value);
        }

        public static ICommand GetMoveRowOneUpDownCommand(DependencyObject s)
        {
            return (ICommand)s?.GetValue(MoveRowOneUpDownCommandProperty);
        }

        public static void SetIsDragging(DependencyObject s, object value)
        {
            s?.SetValue(IsDraggingProperty, value);
        }

        public static bool GetIsDragging(DependencyObject s)
        {
            // A null object falls back to false, the registered default.
            return (bool) (s?.GetValue(IsDraggingProperty) ?? false);
        }

        public static void SetIsDragged(DependencyObject s, object value)
        {
            s?.SetValue(IsDraggedProperty, value);
        }

        public static bool GetIsDragged(DependencyObject s)
        {
            return (bool) (s?.GetValue(IsDraggedProperty) ?? false);
        }

        public static void SetDraggedIndex(DependencyObject s, object value)
        {
            s?.SetValue(DraggedIndexProperty, value);
        }

        public static int GetDraggedIndex(DependencyObject s)
        {
            return (int) (s?.GetValue(DraggedIndexProperty) ?? -1);
        }

        public static void SetDraggingUpDown(DependencyObject s, object value)
        {
            s?.SetValue(DraggingUpDownProperty, value);
        }

        public static int GetDraggingUpDown(DependencyObject s)
        {
            return (int) (s?.GetValue(DraggingUpDownProperty) ?? 0);
        }

        public static void SetDragCursor(DependencyObject s, object value)
        {
            s?.SetValue(DragCursorProperty, value);
        }

        public static Cursor GetDragCursor(DependencyObject s)
        {
            return (Cursor) (s?.GetValue(DragCursorProperty) ?? Cursors.Hand);
        }

        /// <summary>
        /// This runs on every value change, so handlers are removed before being added again, which
        /// keeps exactly one subscription per handler when the command is replaced. The handlers
        /// stay attached if the command is later set to null.
        /// </summary>
        private static void OnMoveRowCommandPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (!(sender is DataGrid dataGrid))
            {
                return;
            }

            // unregister event
            dataGrid.MouseMove -= OnMouseMove;
            dataGrid.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
            dataGrid.PreviewMouseMove -= OnPreviewMouseMove;
            dataGrid.MouseLeave -= OnMouseLeave;

            // register event
            dataGrid.MouseMove += OnMouseMove;
            dataGrid.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
            dataGrid.PreviewMouseMove += OnPreviewMouseMove;
            dataGrid.MouseLeave += OnMouseLeave;
        }

        /// <summary>
        /// MouseMove bubbles after PreviewMouseMove has tunnelled, so on the move that starts a
        /// drag, OnPreviewMouseMove has already returned early because IsDragging was still false.
        /// </summary>
        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!(sender is DataGrid dataGrid) || dataGrid.IsReadOnly)
            {
                return;
            }

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            if (GetIsDragging(dataGrid))
            {
                return;
            }

            // The index is -1 when the pointer is over no realized row, for example the header or
            // empty space below the last row.
            var index = GetCurrentRowIndex(dataGrid, e.GetPosition);
            if (index < 0)
            {
                return;
            }

            // Selecting the row under the pointer makes the drag source visibly selected.
            dataGrid.SelectedIndex = index;
            if (dataGrid.Items[index] == null)
            {
                return;
            }

            SetIsDragging(dataGrid, true);
            SetDraggedIndex(dataGrid, index);
            SetDraggingUpDown(dataGrid, 0);
            // GetRowItem returns null while containers are not generated, and the null-conditional
            // setter then skips the flag.
            SetIsDragged(GetRowItem(dataGrid, index), true);
            dataGrid.Cursor = GetDragCursor(dataGrid);
        }

        private static void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!(sender is DataGrid dataGrid) || dataGrid.IsReadOnly)
            {
                return;
            }

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            if (!GetIsDragging(dataGrid))
            {
                return;
            }

            // For example, with a dragged index of 2, a pointer over row 5 gives 1 and a pointer
            // over row 0 gives -1.
            var targetIndex = GetCurrentRowIndex(dataGrid, e.GetPosition);
            if (targetIndex < 0)
            {
                return;
            }

            var index = GetDraggedIndex(dataGrid);
            if (targetIndex < index)
            {
                SetDraggingUpDown(dataGrid, -1);
            }
            else if (targetIndex > index)
            {
                SetDraggingUpDown(dataGrid, 1);
            }
            else
            {
                SetDraggingUpDown(dataGrid, 0);
            }
        }

        private static void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is DataGrid dataGrid) || dataGrid.IsReadOnly)
            {
                return;
            }

            if (!GetIsDragging(dataGrid))
            {
                return;
            }

            // If the button is released outside every row, this returns before any state is
            // cleared, so the drag remains active until a later release over a row or a
            // MouseLeave.
            var targetIndex = GetCurrentRowIndex(dataGrid, e.GetPosition);
            if (targetIndex < 0)
            {
                return;
            }

            var index = GetDraggedIndex(dataGrid);

            // The state is cleared before the move checks, so dropping a row onto itself still
            // ends the drag.
            SetIsDragging(dataGrid, false);
            SetIsDragged(GetRowItem(dataGrid, index), false);
            SetDraggingUpDown(dataGrid, -1);
            dataGrid.Cursor = Cursors.Arrow;

            if (index < 0 || index == targetIndex)
            {
                return;
            }

            var dragEntry = dataGrid.Items[index];
            if (dragEntry == null)
            {
                return;
            }

            var dropEntry = dataGrid.Items[targetIndex];
            if (dropEntry == null)
            {
                return;
            }

            var command = GetMoveRowCommand(dataGrid);
            // The command receives a two-element object array, with the dragged item first and the
            // drop-target item second.
            if (command != null && command.CanExecute(new object[] { dragEntry, dropEntry }))
            {
                command.Execute(new object[] { dragEntry, dropEntry });
            }

            // The dragged item is reselected by reference, because after the command moves it, its
            // index may differ from the original one.
            dataGrid.SelectedItem = dragEntry;
        }

        /// <summary>
        /// Leaving the grid ends the drag without invoking the command.
        /// </summary>
        private static void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (!(sender is DataGrid dataGrid) || dataGrid.IsReadOnly)
            {
                return;
            }

            SetIsDragging(dataGrid, false);
            dataGrid.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Both the descendant bounds and the pointer position are in the row's own coordinate
        /// space, because the callback is the event's GetPosition applied to the row.
        /// </summary>
        private static bool GetMouseTargetRow(Visual targetUiItem, Func<IInputElement, Point> position)
        {
            var rect = VisualTreeHelper.GetDescendantBounds(targetUiItem);
            var point = position((IInputElement) targetUiItem);
            return rect.Contains(point);
        }

        /// <summary>
        /// ContainerFromIndex also yields null for rows that are not realized, such as rows
        /// virtualized out of view.
        /// </summary>
        private static DataGridRow GetRowItem(DataGrid dataGrid, int index)
        {
            if (dataGrid.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                return null;
            }
            return dataGrid.ItemContainerGenerator.ContainerFromIndex(index) as DataGridRow;
        }

        /// <summary>
        /// This does a linear scan over all items and returns the first realized row whose bounds
        /// contain the pointer, or -1 when no row does.
        /// </summary>
        private static int GetCurrentRowIndex(DataGrid dataGrid, Func<IInputElement, Point> position)
        {
            var targetRow = -1;
            for (var i = 0; i < dataGrid.Items.Count; ++i)
            {
                var itemUi = GetRowItem(dataGrid, i);
                if (itemUi == null || !GetMouseTargetRow(itemUi, position))
                {
                    continue;
                }

                targetRow = i;
                break;
            }

            return targetRow;
        }
    }
}
