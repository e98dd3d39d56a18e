/*
 * Positions and sizes each FrameworkElement child as fractions of the canvas's own measure
 * constraint. Four attached properties hold the fractions, and a change to any of them triggers
 * MeasureOverride. MeasureOverride converts the fractions into absolute Canvas.Left, Canvas.Top,
 * Width and Height before the base Canvas measures and arranges the children. Every fraction
 * defaults to 0, so a child placed here without RelativeWidth and RelativeHeight is given zero
 * size.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Canvas for handling child elements with relative locations and dimensions.<br/>
    /// Absolute range 0-1 where 1.0 is the full given width/height.
    /// </summary>
    public class RelativeCoordinateCanvas : Canvas
    {
        /// <summary>
        /// AffectsParentMeasure makes a change to any fraction re-run MeasureOverride, which is the only
        /// place the fractions are applied.
        /// </summary>
        public static readonly DependencyProperty RelativeLeftProperty =
            DependencyProperty.RegisterAttached(
                "RelativeLeft",
                typeof(double),
                typeof(RelativeCoordinateCanvas),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        /// <summary>
        /// Same metadata as RelativeLeft, but this fraction is multiplied by the constraint height
        /// rather than the width.
        /// </summary>
        public static readonly DependencyProperty RelativeTopProperty =
            DependencyProperty.RegisterAttached(
                "RelativeTop",
                typeof(double),
                typeof(RelativeCoordinateCanvas),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        
        public static readonly DependencyProperty RelativeWidthProperty =
            DependencyProperty.RegisterAttached(
                "RelativeWidth",
                typeof(double),
                typeof(RelativeCoordinateCanvas),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));
        
        public static readonly DependencyProperty RelativeHeightProperty =
            DependencyProperty.RegisterAttached(
                "RelativeHeight",
                typeof(double),
                typeof(RelativeCoordinateCanvas),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static void SetRelativeLeft(DependencyObject s, double value)
        {
            s?.SetValue(RelativeLeftProperty, value);
        }

        public static double GetRelativeLeft(DependencyObject s)
        {
            // A null element yields 0, the same as the registered default, so the unboxing cast
            // never meets null; the other three getters behave the same way.
            return (double)(s?.GetValue(RelativeLeftProperty) ?? 0.0d);
        }

        public static void SetRelativeTop(DependencyObject s, double value)
        {
            s?.SetValue(RelativeTopProperty, value);
        }

        public static double GetRelativeTop(DependencyObject s)
        {
            return (double)(s?.GetValue(RelativeTopProperty) ?? 0.0d);
        }
        
        public static void SetRelativeWidth(DependencyObject s, double value)
        {
            s?.SetValue(RelativeWidthProperty, value);
        }

        public static double GetRelativeWidth(DependencyObject s)
        {
            return (double)(s?.GetValue(RelativeWidthProperty) ?? 0.0d);
        }
        
        public static void SetRelativeHeight(DependencyObject s, double value)
        {
            s?.SetValue(RelativeHeightProperty, value);
        }

        public static double GetRelativeHeight(DependencyObject s)
        {
            return (double)(s?.GetValue(RelativeHeightProperty) ?? 0.0d);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // An unbounded constraint, as inside a ScrollViewer, has no finite size to take a
            // fraction of. In that case the children keep the absolute values they were last
            // given.
            if (!(double.IsInfinity(constraint.Width) || double.IsInfinity(constraint.Height)))
            {
                RecalculateChildrenLocation(constraint);
            }

            // Runs after the children's Width and Height have been rewritten, so the base Canvas
            // measures them with the new sizes.
            return base.MeasureOverride(constraint);
        }

        private void RecalculateChildrenLocation(Size size)
        {
            // Only FrameworkElement children take part, because Width and Height live on that
            // type; other UIElements keep their own Canvas coordinates.
            var frameworkElementChildren = Children.OfType<FrameworkElement>().ToArray();
            foreach (var child in frameworkElementChildren)
            {
                // With an 800×600 constraint, RelativeLeft 0.25 and RelativeWidth 0.5 give
                // Canvas.Left 200 and Width 400. A Canvas.Left set directly on the child is
                // overwritten on every measure.
                child.SetValue(LeftProperty, GetRelativeLeft(child) * size.Width);
                child.SetValue(TopProperty, GetRelativeTop(child) * size.Height);
                child.Width = GetRelativeWidth(child) * size.Width;
                child.Height = GetRelativeHeight(child) * size.Height;
            }
        }
    }
}
