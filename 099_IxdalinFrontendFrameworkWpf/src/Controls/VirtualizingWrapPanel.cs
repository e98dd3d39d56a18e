/*
 * Lays out items in a grid of fixed ItemWidth by ItemHeight cells, filling rows from left to
 * right. It scrolls vertically only and creates containers just for the rows in view plus a
 * margin. MeasureOverride computes the row count and the extent, clamps the offset, recycles
 * containers outside the needed index range and generates the missing ones. It inserts new
 * containers so that Children stays ordered by item index. ArrangeOverride depends on that order,
 * because it positions children by counting up from the first child's item index. The scroll
 * methods change VerticalOffset and invalidate measure, which redoes this realization.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    public class VirtualizingWrapPanel : VirtualizingPanel, IScrollInfo
    {
        #region IScrollInfo Implementation

        public bool CanVerticallyScroll { get; set; }
        public bool CanHorizontallyScroll { get; set; }

        /// <summary>
        /// The extent is as wide as the viewport and HorizontalOffset is fixed at 0, so the owning
        /// ScrollViewer sees no horizontal range.
        /// </summary>
        public double ExtentWidth => ViewportWidth;
        public double ExtentHeight { get; private set; }

        public double ViewportWidth { get; private set; }
        public double ViewportHeight { get; private set; }

        public double HorizontalOffset => 0;

        public double VerticalOffset { get; private set; }

        public ScrollViewer ScrollOwner { get; set; }

        /// <summary>
        /// A line step is half an ItemHeight, since LineDiv is 2, and the mouse wheel uses the same
        /// steps.
        /// </summary>
        public void LineUp() => SetVerticalOffset(VerticalOffset - (ItemHeight / LineDiv));

        public void LineDown() => SetVerticalOffset(VerticalOffset + (ItemHeight / LineDiv));

        public void LineLeft()
        {
        }

        public void LineRight()
        {
        }

        public void PageUp()
        {
            // A page is the number of whole rows that fit in the viewport, and at least one. A
            // viewport of 230 with ItemHeight 50 gives 4 rows, so the offset moves by 200.
            var lines = Math.Max(Math.Floor(ViewportHeight / ItemHeight), 1);
            SetVerticalOffset(VerticalOffset - (ItemHeight * lines));
        }

        public void PageDown()
        {
            var lines = Math.Max(Math.Floor(ViewportHeight / ItemHeight), 1);
            SetVerticalOffset(VerticalOffset + (ItemHeight * lines));
        }

        public void PageLeft()
        {
        }

        public void PageRight()
        {
        }

        public void MouseWheelUp() => LineUp();

        public void MouseWheelDown() => LineDown();

        public void MouseWheelLeft()
        {
        }

        public void MouseWheelRight()
        {
        }

        public void SetHorizontalOffset(double offset)
        {
        }

        public void SetVerticalOffset(double offset)
        {
            SetVerticalOffsetInternal(offset);
            ScrollOwner?.InvalidateScrollInfo();
            InvalidateMeasure();
        }

        /// <summary>
        /// Clamps the offset to the range from 0 to ExtentHeight minus ViewportHeight, and to 0
        /// when the content is shorter than the viewport. With extent 200 and viewport 100, an
        /// offset of 150 becomes 100.
        /// </summary>
        private void SetVerticalOffsetInternal(double offset)
        {
            if (offset < 0 || ExtentHeight - ViewportHeight < 0)
                offset = 0;
            else if (offset > ExtentHeight - ViewportHeight)
                offset = ExtentHeight - ViewportHeight;

            VerticalOffset = offset;
        }

        /// <summary>
        /// Returns the rectangle unchanged and does not scroll to it.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle) => rectangle;

        #endregion IScrollInfo Implementation

        /// <summary>
        /// Number of items realized beyond each end of the visible index range.
        /// </summary>
        private const int BufferedItems = 10;
        private const double LineDiv = 2;

        public double ItemHeight { get; set; }
        public double ItemWidth { get; set; }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (Children.Count == 0 && availableSize.IsEmpty)
                return availableSize;

            ViewportWidth = availableSize.Width;
            ViewportHeight = availableSize.Height;

            int itemCount = ItemsControl.GetItemsOwner(this).Items.Count;

            // Determine the visible items just to figure out how
            // many items probably are actually in view
            var itemsPerRow = Math.Max(Math.Floor(ViewportWidth / ItemWidth), 1);
            // Example: ViewportWidth 350 and ItemWidth 100 give 3 items per row, and never fewer
            // than 1. Ten items then need ceil(10/3) = 4 rows, so ItemHeight 50 makes ExtentHeight
            // 200.
            ExtentHeight = ItemHeight * Math.Ceiling(itemCount / itemsPerRow);
            // The offset is clamped again because the extent may have shrunk since the offset was
            // set.
            SetVerticalOffsetInternal(VerticalOffset);

            double firstVisibleLine = Math.Floor(VerticalOffset / ItemHeight);
            double lastVisibleLine = Math.Ceiling((VerticalOffset + ViewportHeight) / ItemHeight);

            int firstIndex = Math.Max((int)(firstVisibleLine * itemsPerRow) - BufferedItems, 0);
            int lastIndex = Math.Min((int)(lastVisibleLine * itemsPerRow) + BufferedItems, itemCount - 1);

            var recyclingGenerator = (IRecyclingItemContainerGenerator)ItemContainerGenerator;
            var generator = (ItemContainerGenerator)ItemContainerGenerator;

            // Remove any items that shouldn't be visible
            for (int childIndex = Children.Count - 1; childIndex >= 0; childIndex--)
            {
                // Walking backwards keeps the indices of unvisited children stable as children are
                // removed.
                int itemIndex = generator.IndexFromContainer(Children[childIndex]);

                IVirtualizingDetachable detachable = null;
                if (Children[childIndex] is FrameworkElement element)
                    detachable = element.DataContext as IVirtualizingDetachable;

                // A negative index means the container no longer maps to an item, so it is removed
                // without being recycled. In both removal paths, a DataContext implementing
                // IVirtualizingDetachable is detached first.
                if (itemIndex < 0)
                {
                    detachable?.Detach();

                    // This item was probably already removed from PART_Container.Items.
                    // Therefore we have to remove it here.
                    RemoveInternalChildRange(childIndex, 1);
                    continue;
                }

                if (itemIndex < firstIndex || itemIndex > lastIndex)
                {
                    detachable?.Detach();

                    GeneratorPosition position = recyclingGenerator.GeneratorPositionFromIndex(itemIndex);
                    recyclingGenerator.Recycle(position, 1);
                    RemoveInternalChildRange(childIndex, 1);
                }
            }

            GeneratorPosition startPosition = recyclingGenerator.GeneratorPositionFromIndex(firstIndex);
            // Starting at a realized item is allowed, so GenerateNext also returns containers that
            // already exist. Those already in Children are skipped.
            using (recyclingGenerator.StartAt(startPosition, GeneratorDirection.Forward, true))
            {
                for (int itemIndex = firstIndex; itemIndex <= lastIndex; itemIndex++)
                {
                    var child = (UIElement)recyclingGenerator.GenerateNext(out bool isNewlyRealized);
                    if (child == null || Children.IndexOf(child) >= 0)
                        continue;

                    recyclingGenerator.PrepareItemContainer(child);

                    // A new container goes before the first child with a higher item index, or at
                    // the end, which keeps Children sorted for ArrangeOverride.
                    bool inserted = false;
                    for (int index = 0; index < Children.Count; index++)
                    {
                        if (generator.IndexFromContainer(Children[index]) > itemIndex)
                        {
                            InsertInternalChild(index, child);
                            inserted = true;
                            break;
                        }
                    }

                    if (!inserted)
                        AddInternalChild(child);

                    child.Measure(new Size(ItemWidth, ItemHeight));
                }
            }

            ScrollOwner?.InvalidateScrollInfo();
            // Infinite available sizes are reported as 0, and finite ones are claimed in full.
            return new Size(
                double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var generator = (ItemContainerGenerator)ItemContainerGenerator;
            var itemIndex = (Children.Count > 0) ? generator.IndexFromContainer(Children[0]) : 0;
            var itemsPerRow = (int)Math.Max(Math.Floor(ViewportWidth / ItemWidth), 1);

            foreach (UIElement child in Children)
            {
                // itemIndex and itemsPerRow are ints, so the division gives the row. Index 4 with
                // 3 per row lands in row 1, column 1. With ItemHeight 50, ItemWidth 100 and offset
                // 75, the cell is placed at (100, -25).
                var offsetY = ((itemIndex / itemsPerRow) * ItemHeight) - VerticalOffset;
                var offsetX = (itemIndex % itemsPerRow) * ItemWidth;
                child.Arrange(new Rect(new Point(offsetX, offsetY), new Size(ItemWidth, ItemHeight)));
                itemIndex++;
            }

            return finalSize;
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);
            // Re-measuring after a collection change recalculates the extent and the realized
            // range.
            InvalidateMeasure();
        }
    }
}
