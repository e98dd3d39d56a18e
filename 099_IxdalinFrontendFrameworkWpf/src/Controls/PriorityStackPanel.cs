using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Panel with priority support to show its fixed sized items in a single line of <see cref="Orientation"/>.
    /// </summary>
    public class PriorityStackPanel : Panel
    {
        /// <summary>
        /// Orientation dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register(
                "Orientation",
                typeof(Orientation),
                typeof(PriorityStackPanel),
                new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));

        /// <summary>
        /// Priority attachable property.
        /// </summary>
        public static readonly DependencyProperty PriorityProperty =
            DependencyProperty.RegisterAttached(
                "Priority",
                typeof(int),
                typeof(PriorityStackPanel));

        /// <summary>
        /// Position attachable dependency property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.RegisterAttached(
                "Position",
                typeof(LinearPosition),
                typeof(PriorityStackPanel),
                new PropertyMetadata(LinearPosition.Front));

        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Gets the panel priority in order to show as many panels as possible.
        /// </summary>
        /// <param name="obj">
        /// The panel to get its priority.
        /// </param>
        /// <returns>
        /// The priority of the panel. The highest priority panel is shown the last.
        /// </returns>
        public static int GetPriority(DependencyObject obj)
        {
            ArgumentGuard.VerifyNullObject(obj, nameof(obj));

            return (int)obj.GetValue(PriorityProperty);
        }

        /// <summary>
        /// Sets the panel priority in order to show as many panels as possible.
        /// </summary>
        /// <param name="obj">
        /// The panel to set its priority.
        /// </param>
        /// <param name="value">
        /// The priority of the panel. The highest priority panel is shown the last.
        /// </param>
        public static void SetPriority(DependencyObject obj, int value)
        {
            ArgumentGuard.VerifyNullObject(obj, nameof(obj));

            obj.SetValue(PriorityProperty, value);
        }

        /// <summary>
        /// Gets the panel position inside the panel.
        /// </summary>
        /// <param name="obj">
        /// The panel to get its position.
        /// </param>
        /// <returns>
        /// The panel position.
        /// </returns>
        public static LinearPosition GetPosition(DependencyObject obj)
        {
            ArgumentGuard.VerifyNullObject(obj, nameof(obj));

            return (LinearPosition)obj.GetValue(PositionProperty);
        }

        /// <summary>
        /// Sets the panel position inside the panel.
        /// </summary>
        /// <param name="obj">
        /// The panel to set its position.
        /// </param>
        /// <param name="value">
        /// The panel position.
        /// </param>
        public static void SetPosition(DependencyObject obj, LinearPosition value)
        {
            ArgumentGuard.VerifyNullObject(obj, nameof(obj));

            obj.SetValue(PositionProperty, value);
        }

        /// <inheritdoc />
        protected override Size MeasureOverride(Size availableSize)
        {
            Size adjustedAvailableSize = AdjustByOrientation(availableSize);
            var size = new Size();
            double minWidth = 0;

            foreach (UIElement child in this.InternalChildren)
            {
                // Children are measured with unlimited space, so each reports its full natural
                // size; items here are fixed-size and are not squeezed.
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Size adjustedDesireSize = AdjustByOrientation(child.DesiredSize);
                size.Width += adjustedDesireSize.Width;
                size.Height = System.Math.Max(adjustedDesireSize.Height, size.Height);

                // A Tail child makes the panel ask for the whole finite length so tail items can
                // sit at the far end.
                if (GetPosition(child) == LinearPosition.Tail && !double.IsPositiveInfinity(adjustedAvailableSize.Width))
                {
                    minWidth = adjustedAvailableSize.Width;
                }
            }

            size.Width = System.Math.Max(size.Width, minWidth);

            var adjustedSize = AdjustByOrientation(size);
            // Clamping to availableSize keeps the desired size within the space offered, even when
            // the children add up to more.
            return new Size(
                System.Math.Min(adjustedSize.Width, availableSize.Width),
                System.Math.Min(adjustedSize.Height, availableSize.Height));
        }

        /// <inheritdoc />
        protected override Size ArrangeOverride(Size finalSize)
        {
            var adjustedFinalSize = AdjustByOrientation(finalSize);
            double maxWidth = adjustedFinalSize.Width;
            double maxHeight = adjustedFinalSize.Height;
            var childLayoutInfos = new System.Collections.Generic.List<ChildLayoutInfo>();
            double totalWidth = 0;

            // Prepare for visisble chidren.
            foreach (UIElement child in this.InternalChildren)
            {
                var info = new ChildLayoutInfo(child, AdjustByOrientation(child.DesiredSize));
                childLayoutInfos.Add(info);

                // Collapsed children use no length and are never picked for removal, but they
                // still get arranged with an empty size below.
                if (child.Visibility != Visibility.Collapsed)
                {
                    totalWidth += info.Size.Width;
                }
                else
                {
                    info.IsVisible = false;
                }
            }

            // Remove panels which are hidden in the view if the finalSize is not enough to include all panels.
            while (totalWidth > maxWidth)
            {
                // Ordering descending and taking the last picks the lowest priority, so the
                // highest-priority items stay longest. With equal priorities the stable sort hides
                // the last child in list order first.
                ChildLayoutInfo lastRemovedLayout = childLayoutInfos
                    .Where(x => x.IsVisible)
                    .OrderByDescending(x => x.Priority)
                    .LastOrDefault();

                // When nothing visible is left, the loop stops even if the width still overflows.
                if (lastRemovedLayout == null)
                {
                    break;
                }

                lastRemovedLayout.IsVisible = false;
                totalWidth -= lastRemovedLayout.Size.Width;
            }

            // Arrange hidden and visible children
            double frontLocationX = 0;
            double tailLocationX = adjustedFinalSize.Width;

            foreach (var childInfo in childLayoutInfos)
            {
                UIElement child = childInfo.Child;
                // Height is capped to the panel's cross size, but the width always stays the
                // child's full desired width.
                var childSize = new Size(childInfo.Size.Width, System.Math.Min(childInfo.Size.Height, adjustedFinalSize.Height));

                if (!childInfo.IsVisible)
                {
                    childSize = new Size();
                }

                var childLocation = new Point();
                // The child is centered on the cross axis using its uncapped height, clamped at
                // zero. Example: a panel 30 high and a child 20 high gives Y = 5.
                childLocation.Y = System.Math.Max(0, maxHeight - childInfo.Size.Height) / 2;

                if (GetPosition(child) == LinearPosition.Front)
                {
                    childLocation.X = frontLocationX;

                    if (childInfo.IsVisible)
                    {
                        frontLocationX += childInfo.Size.Width;
                    }
                }
                else
                {
                    // Tail children stack inward from the far end in child order, so the first
                    // Tail child sits at the very end. A hidden one sits at the current tail edge
                    // with an empty size.
                    if (childInfo.IsVisible)
                    {
                        tailLocationX -= childInfo.Size.Width;
                    }

                    childLocation.X = tailLocationX;
                }

                child.Arrange(new Rect(AdjustByOrientation(childLocation), AdjustByOrientation(childSize)));
            }

            return AdjustByOrientation(new Size(adjustedFinalSize.Width, maxHeight));
        }

        private Size AdjustByOrientation(Size size)
        {
            // Vertical layout is handled by swapping axes, so the measure and arrange code always
            // treats "Width" as the length along the line.
            if (this.Orientation == Orientation.Horizontal)
            {
                return size;
            }
            else
            {
                return new Size(size.Height, size.Width);
            }
        }

        private Point AdjustByOrientation(Point point)
        {
            if (this.Orientation == Orientation.Horizontal)
            {
                return point;
            }
            else
            {
                return new Point(point.Y, point.X);
            }
        }

        private class ChildLayoutInfo
        {
            public ChildLayoutInfo(UIElement child, Size size)
            {
                this.Child = child;
                this.Priority = PriorityStackPanel.GetPriority(child);
                this.Size = size;
                this.IsVisible = true;
            }

            public UIElement Child { get; }

            public int Priority { get; }

            public Size Size { get; }

            public bool IsVisible { get; set; }
        }
    }
}
