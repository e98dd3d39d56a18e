/*
 * Draws a circular outline on top of the pie slice with a two-stop gradient pen, and spins that
 * gradient forever while the control is visible. The spin duration is retuned from how fast the
 * inherited Angle changes, and a CircleColor change recolours the gradient stops in place. Angle,
 * Visibility and CircleColor changes arrive through property-descriptor callbacks that are added
 * in the constructor, removed on Unloaded and added again on the next Loaded, so they stay
 * registered only while the control is in a loaded tree.
 */
using System;
using System.ComponentModel;
using Ixdalin.Infrastructure.ArgumentGuard;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Class representing the progress indiocator pie class.
    /// </summary>
    public class ProgressIndicatorPie : PieSlice
    {
        /// <summary>
        /// Property specifying the colour of the indicator.
        /// </summary>
        public static readonly DependencyProperty CircleColorProperty = DependencyProperty.Register(
            "CircleColor",
            typeof(Color),
            typeof(ProgressIndicatorPie),
            new PropertyMetadata(Color.FromArgb(255, 10, 10, 200)));

        /// <summary>
        /// Repeats the brush rotation from 0 to 359; OnAngleChanged changes its Duration, and
        /// OnVisibilityChanged hands it to BeginAnimation.
        /// </summary>
        private readonly DoubleAnimation rotateAnimation;
        /// <summary>
        /// The same stop objects back rotatingBrush, so OnColorChanged edits their colours rather
        /// than building a new brush or pen.
        /// </summary>
        private GradientStopCollection gradientStopCollection = new GradientStopCollection
        {
            new GradientStop(Color.FromArgb(255, 10, 10, 200), 0.0),
            new GradientStop(Color.FromArgb(255, 90, 90, 200), 1.0),
        };

        private LinearGradientBrush rotatingBrush;
        private Pen rotatingPen;
        /// <summary>
        /// FromProperty can return null, which is why every add and remove below checks the
        /// descriptor first.
        /// </summary>
        private DependencyPropertyDescriptor propertyDescriptorAngle =
            DependencyPropertyDescriptor.FromProperty(PieSlice.AngleProperty, typeof(PieSlice));

        private DependencyPropertyDescriptor propertyDescriptorVisibility =
            DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(PieSlice));

        private DependencyPropertyDescriptor propertyDescriptorColor =
            DependencyPropertyDescriptor.FromProperty(CircleColorProperty, typeof(ProgressIndicatorPie));

        /// <summary>
        /// Angle and time of the previous Angle change, used by OnAngleChanged to measure progress
        /// speed.
        /// </summary>
        private double lastAngle;
        private DateTime lastAngleChange = DateTime.Now;

        /// <summary>
        /// Lets repeated visibility notifications start or stop the animation only once per
        /// transition.
        /// </summary>
        private bool animationRunning;

        /// <summary>
        /// Set only by the unload handler, so the first Loaded after construction does not register
        /// the callbacks a second time.
        /// </summary>
        private bool callbacksRemoved;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressIndicatorPie"/> class.
        /// </summary>
        public ProgressIndicatorPie()
        {
            if (this.propertyDescriptorAngle != null)
            {
                this.propertyDescriptorAngle.AddValueChanged(this, this.OnAngleChanged);
            }

            if (this.propertyDescriptorVisibility != null)
            {
                this.propertyDescriptorVisibility.AddValueChanged(this, this.OnVisibilityChanged);
            }

            if (this.propertyDescriptorColor != null)
            {
                this.propertyDescriptorColor.AddValueChanged(this, this.OnColorChanged);
            }

            this.rotatingBrush = new LinearGradientBrush(this.gradientStopCollection);
            this.rotatingPen = new Pen(this.rotatingBrush, 2);
            this.rotatingBrush.StartPoint = new Point(0.5, 0);
            this.rotatingBrush.EndPoint = new Point(0.5, 1);
            this.rotatingBrush.Transform = new RotateTransform(0, 0.5, 0.5);

            this.rotateAnimation = new DoubleAnimation
            {
                RepeatBehavior = RepeatBehavior.Forever,
                From = 0,
                To = 359,
                Duration = new Duration(TimeSpan.FromSeconds(2))
            };

            // The handler removes itself and all descriptor callbacks on unload; the Loaded
            // handler adds them back when the instance is loaded again.
            Unloaded += ProgressIndicatorPieUnloaded;
            Loaded += ProgressIndicatorPieLoaded;
        }

        private void ProgressIndicatorPieLoaded(object sender, RoutedEventArgs e)
        {
            if (this.callbacksRemoved)
            {
                this.callbacksRemoved = false;
                Unloaded += ProgressIndicatorPieUnloaded;

                if (this.propertyDescriptorAngle != null)
                {
                    this.propertyDescriptorAngle.AddValueChanged(this, this.OnAngleChanged);
                }

                if (this.propertyDescriptorVisibility != null)
                {
                    this.propertyDescriptorVisibility.AddValueChanged(this, this.OnVisibilityChanged);
                }

                if (this.propertyDescriptorColor != null)
                {
                    this.propertyDescriptorColor.AddValueChanged(this, this.OnColorChanged);
                }
            }

            // Starts the spin when the control loads already visible, since no Visibility change
            // may follow.
            this.OnVisibilityChanged(this, EventArgs.Empty);
        }

        private void ProgressIndicatorPieUnloaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself; the Loaded handler reattaches it together with the
            // descriptor callbacks.
            Unloaded -= ProgressIndicatorPieUnloaded;
            this.callbacksRemoved = true;

            if (this.propertyDescriptorAngle != null)
            {
                this.propertyDescriptorAngle.RemoveValueChanged(this, this.OnAngleChanged);
            }

            if (this.propertyDescriptorVisibility != null)
            {
                this.propertyDescriptorVisibility.RemoveValueChanged(this, this.OnVisibilityChanged);
            }

            if (this.propertyDescriptorColor != null)
            {
                this.propertyDescriptorColor.RemoveValueChanged(this, this.OnColorChanged);
            }
        }

        /// <summary>
        /// Gets or sets the colour of the indicator.
        /// </summary>
        public Color CircleColor
        {
            get { return (Color)GetValue(CircleColorProperty); }
            set { SetValue(CircleColorProperty, value); }
        }

        private void OnColorChanged(object sender, EventArgs e)
        {
            // Holds the average channel brightness first, then becomes the multiplier for the
            // second stop: bright colours are darkened, dark ones lightened.
            float darkenFactor = (CircleColor.R + CircleColor.G + CircleColor.B) / 3.0f;

            if (darkenFactor > 110)
            {
                // Example: CircleColor (200,200,200) averages 200, above 110, so the second stop
                // becomes (140,140,140).
                darkenFactor = 0.7f;
            }
            else
            {
                // Example: CircleColor (40,60,80) averages 60, so the second stop becomes
                // (60,90,120).
                darkenFactor = 1.5f;
            }

            this.gradientStopCollection[0].Color = this.CircleColor;
            this.gradientStopCollection[1].Color = Color.FromArgb(
                this.CircleColor.A,
                (byte)(this.CircleColor.R * darkenFactor),
                (byte)(this.CircleColor.G * darkenFactor),
                (byte)(this.CircleColor.B * darkenFactor));
        }

        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            if (this.Visibility == Visibility.Visible && !this.animationRunning)
            {
                this.animationRunning = true;
                // The constructor gave the brush a RotateTransform centred at (0.5, 0.5) in brush
                // space, so the gradient turns about the middle of the circle.
                this.rotatingBrush.Transform.BeginAnimation(RotateTransform.AngleProperty, this.rotateAnimation);
            }
            else if (this.Visibility != Visibility.Visible && this.animationRunning)
            {
                this.animationRunning = false;
                // Passing null as the timeline removes the running animation from the transform's
                // angle.
                this.rotatingBrush.Transform.BeginAnimation(RotateTransform.AngleProperty, null);
            }
        }

        private void OnAngleChanged(object sender, EventArgs e)
        {
            var timeElapsed = DateTime.Now - this.lastAngleChange;
            // Two changes with the same timestamp would divide by zero below; returning early also
            // leaves lastAngle and lastAngleChange unchanged.
            if (timeElapsed == TimeSpan.Zero)
            {
                return;
            }

            // Angle units per second since the previous change, e.g. Angle going from 10 to 13 in
            // one second gives 3, which picks a 3 second spin; below 0.9 picks 4 seconds and above
            // 5 picks 2 seconds.
            var angleSpeed = Math.Abs(this.Angle - this.lastAngle) / timeElapsed.TotalSeconds;

            if (angleSpeed < 0.9)
            {
                this.rotateAnimation.Duration = new Duration(TimeSpan.FromSeconds(4));
            }
            else if (angleSpeed >= 0.9 && angleSpeed <= 5)
            {
                this.rotateAnimation.Duration = new Duration(TimeSpan.FromSeconds(3));
            }
            else if (angleSpeed > 5)
            {
                this.rotateAnimation.Duration = new Duration(TimeSpan.FromSeconds(2));
            }

            this.lastAngleChange = DateTime.Now;
            this.lastAngle = this.Angle;
        }

        /// <inheritdoc/>
        protected override void OnRender(DrawingContext context)
        {
            ArgumentGuard.VerifyNullObject(context, nameof(context));

            base.OnRender(context);

            var drawingSize = GetDrawingSize(this.RenderSize);
            var rectDrawArea = new Rect(drawingSize);
            // The ellipse is shrunk by half a unit on every side before the 2-unit pen strokes it.
            double offset = -0.5;

            rectDrawArea.Inflate(offset, offset);
            Geometry ellipsePoints = new EllipseGeometry(rectDrawArea);
            // A transparent fill means only the rotating gradient outline is visible over what the
            // base class drew.
            context.DrawGeometry(Brushes.Transparent, this.rotatingPen, ellipsePoints);
        }
    }
}
