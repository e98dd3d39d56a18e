namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
	using System;
	using System.Windows;
	using System.Windows.Media;
	using Ixdalin.Infrastructure.ArgumentGuard;

	/// <summary>
	/// Represents a slice of a <see cref="Shapes.Pie"/>.
	/// </summary>
	public class PieSlice : FrameworkElement
    {
        /// <summary>
        /// Identifies the <see cref="StartAngle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register(
            nameof(StartAngle),
            typeof(double),
            typeof(PieSlice),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Identifies the <see cref="Angle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            nameof(Angle),
            typeof(double),
            typeof(PieSlice),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Identifies the <see cref="Stretch"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StretchProperty = System.Windows.Shapes.Shape.StretchProperty.AddOwner(
            typeof(PieSlice),
            new FrameworkPropertyMetadata(
                Stretch.Fill,
                FrameworkPropertyMetadataOptions.AffectsMeasure
                | FrameworkPropertyMetadataOptions.AffectsRender
                | FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Identifies the <see cref="Fill"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FillProperty = System.Windows.Shapes.Shape.FillProperty.AddOwner(
            typeof(PieSlice),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Identifies the <see cref="Stroke"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty = System.Windows.Shapes.Shape.StrokeProperty.AddOwner(
            typeof(PieSlice),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Identifies the <see cref="StrokeThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = System.Windows.Shapes.Shape.StrokeThicknessProperty.AddOwner(
            typeof(PieSlice),
            new FrameworkPropertyMetadata(
                1.0,
                FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Gets or sets the start angle of the <see cref="PieSlice"/>.
        /// </summary>
        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the slice angle of the <see cref="PieSlice"/>.
        /// </summary>
        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that represents how the <see cref="PieSlice"/> should be sized to fill its allocated space.
        /// </summary>
        public Stretch Stretch
        {
            get { return (Stretch)GetValue(StretchProperty); }
            set { SetValue(StretchProperty, value); }
        }

        /// <summary>
        /// Gets or sets a <see cref="Brush"/> that specifies how to paint the interior of this shape.
        /// </summary>
        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        /// <summary>
        /// Gets or sets a <see cref="Brush"/> that specifies how to apply an outline stroke to the <see cref="PieSlice"/>.
        /// </summary>
        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the outline <see cref="PieSlice"/>.
        /// </summary>
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size size = this.GetDrawingSize(availableSize);
            return new Size(
                double.IsInfinity(size.Width) ? 0 : size.Width,
                double.IsInfinity(size.Height) ? 0 : size.Height);
        }

        /// <inheritdoc/>
        protected override void OnRender(DrawingContext context)
        {
            ArgumentGuard.VerifyNullObject(context, nameof(context));

            Rect rect = new Rect(this.GetDrawingSize(this.RenderSize));
            // A stroke is centred on the geometry edge. Shrinking by half the thickness keeps the
            // outline inside the bounds: a 100x100 area with thickness 4 draws in a 96x96
            // rectangle at (2,2).
            double inflate = -this.StrokeThickness * 0.5;
            rect.Inflate(inflate, inflate);

            // When the stroke is thicker than the size, Inflate leaves an empty rect and nothing
            // is drawn.
            if (rect.IsEmpty) 
            {
                return;
            }

            double halfWidth = rect.Width * 0.5;
            double halfHeight = rect.Height * 0.5;
            Point origin = new Point(rect.X + halfWidth, rect.Y + halfHeight);

            Geometry geometry = null;
            // An arc whose start and end points coincide draws nothing, so a sweep of 360 degrees
            // or more becomes a full ellipse.
            if (Math.Abs(this.Angle) >= 360)
            {
                geometry = new EllipseGeometry(rect);
            }
            else
            {
                Point startPoint = PolarToCartesian(origin, halfWidth, halfHeight, this.StartAngle);
                Point endPoint = PolarToCartesian(origin, halfWidth, halfHeight, this.StartAngle + this.Angle);
                // The large-arc flag picks the longer of the two possible arcs. For example, a
                // 270-degree slice needs it.
                bool isLargeArc = Math.Abs(this.Angle) >= 180;
                // With the screen y axis pointing down, a positive Angle sweeps clockwise and a
                // negative one counterclockwise.
                SweepDirection direction = this.Angle > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;

                // The closed figure runs from the centre out to the start point, along the arc,
                // and back to the centre.
                PathFigure pathFigure = new PathFigure(
                    origin,
                    new PathSegment[] 
                    { 
                        new LineSegment(startPoint, true),
                        new ArcSegment(endPoint, new Size(halfWidth, halfHeight), 0, isLargeArc, direction, true),
                        new LineSegment(origin, true),
                    },
                    true);                
                geometry = new PathGeometry(new PathFigure[] { pathFigure });
            }

            // A round join avoids a long spike at the centre, where the two straight edges can
            // meet at a sharp angle.
            Pen pen = new Pen(this.Stroke, this.StrokeThickness) { LineJoin = PenLineJoin.Round, };
            context.DrawGeometry(this.Fill, pen, geometry);
        }

        /// <summary>
        /// Gets the actual size of the control.
        /// </summary>
        /// <param name="availableSize">The available size reported by the layout system.</param>
        /// <returns>The size of the control.</returns>
        protected Size GetDrawingSize(Size availableSize)
        {
            if (this.Stretch == Stretch.Uniform)
            {
                // Uniform draws a square with the smaller side, so the slice stays circular.
                // UniformToFill uses the larger side, and any other value uses the whole area.
                double size = Math.Min(availableSize.Width, availableSize.Height);
                return new Size(size, size);
            }

            if (this.Stretch == Stretch.UniformToFill)
            {
                double size = Math.Max(availableSize.Width, availableSize.Height);
                return new Size(size, size);
            }

            return availableSize;
        }

        private static Point PolarToCartesian(Point center, double radiusX, double radiusY, double angleInDegrees)
        {
            // Subtracting 90 puts 0 degrees at the top. For example, 90 degrees maps to 0 radians,
            // which is the point (cx + rx, cy) on the right.
            double angleInRadians = (angleInDegrees - 90) * Math.PI / 180.0;
            return new Point(center.X + (radiusX * Math.Cos(angleInRadians)), center.Y + (radiusY * Math.Sin(angleInRadians)));
        }
    }
}
