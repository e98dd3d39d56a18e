/*
 * Draws a selection border around a focused data grid cell and a small drag handle on its
 * bottom-right corner, so the user can stretch the selection up or down by whole rows. The
 * selection extent is kept as a row offset: 1 means just the cell, larger values reach further
 * down and negative values reach upward. Each drag event works out the offset from the mouse
 * movement, clamps it to the rows of the projection service's list, moves the handle and redraws.
 * When the drag ends, the final offset is passed to the service's SetSelected together with the
 * cell's item and column.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;

    class DataProjectionSelectionAdorner : Adorner
    {
        private readonly Thumb _thumb;
        private readonly VisualCollection _visualChildren;

        public DataProjectionSelectionAdorner(UIElement adornedElement, ProjectionColumn column)
            : base(adornedElement)
        {
            _visualChildren = new VisualCollection(this);
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(Border));
            factory.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromRgb(0, 142, 207)));
            factory.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            factory.SetValue(Border.BorderBrushProperty, Brushes.White);
            factory.SetValue(FrameworkElement.SnapsToDevicePixelsProperty, true);
            _thumb = new Thumb
            {
                Cursor = Cursors.Cross,
                Background = new SolidColorBrush(Colors.Black),
                Height = ThumbSize,
                Template = new ControlTemplate(typeof(Thumb)) { VisualTree = factory },
                Width = ThumbSize
            };
            // Starts at 1 so the handle sits on the cell's bottom edge; it must be set before
            // ArrangeThumb, which places the handle from this value.
            _thumbOffset = 1;
            _visualChildren.Add(_thumb);
            _thumb.DragStarted += Thumb_DragStarted;
            _thumb.DragDelta += Thumb_DragDelta;
            _thumb.DragCompleted += Thumb_DragCompleted;
            this.ArrangeThumb();
            this.InvalidateVisual();

            this._column = column;
            // Runs after _column is set because it reads the column's service.
            InitMinMax();
        }

        private const double ThumbSize = 7.0;
        private const double BorderThickness = 2.0;

        public DataGridCell Cell
        {
            get
            {
                return (DataGridCell)this.AdornedElement;
            }
        }
        /// <summary>
        /// Reporting the handle as the only visual child is what makes it render and receive mouse
        /// input.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return _visualChildren.Count;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Ixdalin.ST.SystemsDesigner.Foundation.ArgumentChecker.ThrowIfNullFast(drawingContext);

            base.OnRender(drawingContext);

            Pen pen = new Pen(new SolidColorBrush(Color.FromRgb(0, 142, 207)), BorderThickness);
            pen.Freeze();
            Rect rect = new Rect(0.0, 0.0, ActualWidth, ActualHeight);
            // With a negative offset the border grows upward: offset -2 on a cell 26 high starts
            // at -52 and is 78 high, covering the two rows above plus the cell.
            if (_thumbOffset < 0)
            {
                rect = new Rect(0, this.ActualHeight * _thumbOffset, ActualWidth, ActualHeight * (-_thumbOffset + 1));
            }
            else if (_thumbOffset > 1)
            {
                // With an offset above 1 the border grows downward, so offset 3 on a cell 26 high
                // gives a border 78 high; offsets 0 and 1 keep the border on the cell alone.
                rect = new Rect(0, 0, ActualWidth, ActualHeight * _thumbOffset);
            }
            // Inflating by 1 on each side draws the border just outside the cell.
            rect.Inflate(new Size(1, 1));
            drawingContext.DrawRectangle(null, pen, rect);
        }

        int _thumbOffset;
        int _thumbOffsetStart;

        double _mouseOffset;

        int _minThumbOffset;
        int _maxThumbOffset;
        readonly ProjectionColumn _column;

        void InitMinMax()
        {
            var service = _column.Service;
            // The limits keep the selection inside the list. For index 3 of 10 items the offset
            // may range from -3, which reaches the first row, to 7, which reaches the end of the
            // list.
            var item = (ProjectionItem)Cell.DataContext;
            var index = service.List.IndexOf(item);
            _minThumbOffset = -index;
            _maxThumbOffset = service.List.Count - index;
        }
        private void ArrangeThumb()
        {
            // Centres the handle on the cell's right edge, at a height of the offset times the
            // cell height.
            this._thumb.Arrange(new Rect(new Point(this.Cell.ActualWidth - ThumbSize / 2.0, this.Cell.ActualHeight * _thumbOffset - ThumbSize / 2.0), new Size(ThumbSize, ThumbSize)));
        }
        private void Thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Records where the drag began, so DoDrag measures movement from this point and not
            // from the last delta.
            _mouseOffset = Mouse.GetPosition(this).Y;
            _thumbOffsetStart = _thumbOffset;
        }
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            DoDrag();
        }
        private void Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            DoDrag();
            this._column.Service.SetSelected((ProjectionItem)Cell.DataContext, _column, _thumbOffset);
        }


        void DoDrag()
        {
            // The int cast truncates toward zero, so only whole rows count. Starting at offset 1,
            // moving 60 down over cells 26 high adds 2 and gives 3, while moving 20 adds nothing.
            var deltaOffset = (int)((Mouse.GetPosition(this).Y - _mouseOffset) / Cell.ActualHeight);
            _thumbOffset = _thumbOffsetStart + deltaOffset;
            if(_thumbOffset < _minThumbOffset)
            {
                _thumbOffset = _minThumbOffset;
            }
            if(_thumbOffset > _maxThumbOffset)
            {
                _thumbOffset = _maxThumbOffset;
            }
            ArrangeThumb();
            this.InvalidateVisual();
        }

    }
}
