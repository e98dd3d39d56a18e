/*
 * Decorator that sizes and centers its single child to a fixed width-to-height ratio. Measure fits
 * the constraint to that ratio before measuring the child, and arrange centers a box of the ratio
 * inside the space it is given. Both steps rely on SizeToRatio.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class AspectRatioLayoutDecorator : Decorator
    {
        /// <summary>
        /// Changing the ratio invalidates measure, and the validation callback rejects zero,
        /// negative, infinite and NaN values, so the divisions in SizeToRatio stay finite.
        /// </summary>
        public static readonly DependencyProperty AspectRatioProperty = DependencyProperty.Register(
            nameof(AspectRatio),
            typeof(double),
            typeof(AspectRatioLayoutDecorator),
            new FrameworkPropertyMetadata(
                1d,
                FrameworkPropertyMetadataOptions.AffectsMeasure),
            value =>
                {
                    double ratio = (double)value;
                    return ratio > 0 && !double.IsInfinity(ratio) && !double.IsNaN(ratio);
                });

        public double AspectRatio
        {
            get => (double)this.GetValue(AspectRatioProperty);

            set => this.SetValue(AspectRatioProperty, value);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (this.Child == null)
            {
                return new Size(0, 0);
            }

            // With a finite ratio an infinite side is replaced by the other side: for a width of
            // infinity, a height of 100 and a ratio of 2, the constraint becomes 200x100. So the
            // branch below runs only when both sides are infinite.
            constraint = this.SizeToRatio(constraint, false);
            this.Child.Measure(constraint);
            if (double.IsInfinity(constraint.Width) || double.IsInfinity(constraint.Height))
            {
                // When both sides are unbounded, the child's desired size is grown to the ratio,
                // for example 50x50 at ratio 2 becomes 100x50.
                return this.SizeToRatio(this.Child.DesiredSize, true);
            }

            return constraint;
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (this.Child != null)
            {
                Size size = this.SizeToRatio(arrangeSize, false);
                double width = arrangeSize.Width - size.Width;
                double height = arrangeSize.Height - size.Height;
                double top = 0;
                double left = 0;
                // An infinite or NaN leftover keeps the offset at 0 instead of spreading into the
                // child's position.
                if (!double.IsNaN(width) && !double.IsInfinity(width))
                {
                    // For example, with 300x100 and ratio 2 the box is 200x100, so left is (300 -
                    // 200) / 2 = 50 and top is 0.
                    left = width / 2.0;
                }

                if (!double.IsNaN(height) && !double.IsInfinity(height))
                {
                    top = height / 2.0;
                }

                var p = new Point(left, top);
                var endRect = new Rect(p, size);
                this.Child.Arrange(endRect);
            }

            return arrangeSize;
        }

        /// <summary>
        /// Calculates both candidate sides from the ratio, then takes the smaller of each pair to
        /// fit inside the size, or the larger to enclose it. For example, 300x100 at ratio 2 gives
        /// candidates 200 wide and 150 high, and fitting gives 200x100.
        /// </summary>
        private Size SizeToRatio(Size size, bool expand)
        {
            double height = size.Width / this.AspectRatio;
            double width = size.Height * this.AspectRatio;
            if (expand)
            {
                width = Math.Max(width, size.Width);
                height = Math.Max(height, size.Height);
            }
            else
            {
                width = Math.Min(width, size.Width);
                height = Math.Min(height, size.Height);
            }

            return new Size(width, height);
        }
    }
}
