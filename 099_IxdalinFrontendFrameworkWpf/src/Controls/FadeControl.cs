using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Helper class with attached properties and methods for fade out/in functionality.
    /// </summary>
    public static class FadeControlHelper
    {
        /// <summary>
        /// Call fade out animation if the top FadeDecorator exists in the
        /// tree path for <param name="target"/> if fade-out is not active already.
        /// If the fade out animation is active, the <param name="removeAction"/> is not called.
        /// </summary>
        /// <param name="target">Control to start fade out.</param>
        /// <param name="removeAction">Action executed after fade-out is complete, typically dismiss the popup window of <param name="target"/>.</param>
        /// <returns>True if <param name="target"/> is a fade decorator; otherwise false.</returns>
        public static bool FadeOutAndRemove(this FrameworkElement target, Action removeAction)
        {
            // A decorator found anywhere down a chain of single children owns the removal, so the
            // action runs later from its storyboard, or not at all while a fade-out is already
            // running.
            var fadeControl = target.GetFadeControl();
            if (fadeControl != null)
            {
                fadeControl.FadeOutAndRemove(removeAction);
                return true;
            }

            // Without a decorator the action runs at once and synchronously, so callers get the
            // same end state with or without a fade.
            if (removeAction != null)
            {
                removeAction();
            }

            return false;
        }

        /// <summary>
        /// Search a fade decorator from the tree downwards.
        /// </summary>
        /// <param name="element">Tree searching start point.</param>
        /// <returns>The found fade decorator; <see langword="null"/> if not found.</returns>
        public static IFadeControl GetFadeControl(this DependencyObject element)
        {
            if (element is IFadeControl fade)
            {
                return fade;
            }

            // The search follows only a chain of exactly one child each; a branching or empty
            // level stops it and returns null.
            if (VisualTreeHelper.GetChildrenCount(element) != 1)
            {
                return null;
            }

            return VisualTreeHelper.GetChild(element, 0).GetFadeControl();
        }
    }

    /// <summary>
    /// Decorator for the fade out/in effect.
    /// </summary>
    public class FadeDecorator : Decorator, IFadeControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FadeDecorator"/> class.
        /// </summary>
        public FadeDecorator()
        {
            // Install a Loaded handler to trigger on load newly created FadeDecorators (e.g. TabItem)
            Loaded += (sender, args) => this.TriggerFadeIn();

            // Loaded covers first display and IsVisibleChanged covers later re-showing;
            // TriggerFadeIn checks both flags, so whichever event comes second starts the
            // animation.
            IsVisibleChanged += (sender, args) => this.TriggerFadeIn();

            // Init render transform to allow animation
            RenderTransform = new TranslateTransform(0, 0);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the fade in duration.
        /// </summary>
        /// <value>The fade in duration.</value>
        public Duration FadeInDuration
        {
            get { return (Duration)GetValue(FadeInDurationProperty); }
            set { SetValue(FadeInDurationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fade out duration.
        /// </summary>
        /// <value>The fade out duration.</value>
        public Duration FadeOutDuration
        {
            get { return (Duration)GetValue(FadeOutDurationProperty); }
            set { SetValue(FadeOutDurationProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vector to move the content during fade in.
        /// </summary>
        /// <value>The move vector.</value>
        public Vector FadeInVector
        {
            get { return (Vector)GetValue(FadeInVectorProperty); }
            set { SetValue(FadeInVectorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vector to move the content during fade out.
        /// </summary>
        /// <value>The move vector.</value>
        public Vector FadeOutVector
        {
            get { return (Vector)GetValue(FadeOutVectorProperty); }
            set { SetValue(FadeOutVectorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the easing function of move animation.
        /// </summary>
        /// <value>The easing function.</value>
        public IEasingFunction MoveEasingFunction
        {
            get { return (IEasingFunction)GetValue(MoveEasingFunctionProperty); }
            set { SetValue(MoveEasingFunctionProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether fade out animation is active.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if fade out is active; otherwise <see langword="false"/>.
        /// </value>
        public bool IsFadingOut { get; private set; }

        /// <summary>
        /// Sets the desired visibility attached property for <see cref="FadeDecorator"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetDesiredVisibility(DependencyObject element, Visibility value)
        {
            element?.SetValue(DesiredVisibilityProperty, value);
        }

        /// <summary>
        /// Gets the desired visibility attached property for <see cref="FadeDecorator"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>Desired visibility.</returns>
        public static Visibility GetDesiredVisibility(DependencyObject element)
        {
            return (Visibility)(element?.GetValue(DesiredVisibilityProperty) ?? Visibility.Visible);
        }

        /// <summary>
        /// Sets the fade in enabled attached property for <see cref="FadeDecorator"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetFadeInEffectEnabled(DependencyObject element, bool value)
        {
            element?.SetValue(FadeInEffectEnabledProperty, value);
        }

        /// <summary>
        /// Gets the fade in enabled attached property for <see cref="FadeDecorator"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>Is fade in enabled or not.</returns>
        public static bool GetFadeInEffectEnabled(DependencyObject element)
        {
            return (bool)(element?.GetValue(FadeInEffectEnabledProperty) ?? false);
        }

        /// <summary>
        /// Sets the disable after first fade in attached property for <see cref="FadeDecorator"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetDisableAfterFirstFadeIn(DependencyObject element, bool value)
        {
            element?.SetValue(DisableAfterFirstFadeInProperty, value);
        }

        /// <summary>
        /// Gets the disable after first fade in attached property for <see cref="FadeDecorator"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>Is disable after first fade in enabled or not.</returns>
        public static bool GetDisableAfterFirstFadeIn(DependencyObject element)
        {
            return (bool)(element?.GetValue(DisableAfterFirstFadeInProperty) ?? false);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Starts the fade-out animation and calls <param name="removeAction"/>
        /// after animation is complete, if fade-out is not started
        /// and controls is modified to fade-out.
        /// </summary>
        /// <param name="removeAction">Action executed after fade is complete.</param>
        public void FadeOutAndRemove(Action removeAction)
        {
            // The flag is never reset, so a decorator fades out and runs its remove action at most
            // once in its lifetime.
            if (this.IsFadingOut)
            {
                return;
            }

            this.IsFadingOut = true;

            this.BeginFadeOutAnimation(removeAction);
        }

        /// <summary>
        /// Check the conditions to trigger fade-in animation.
        /// </summary>
        private void TriggerFadeIn()
        {
            // FadeInEffectEnabled is inherited, so an ancestor can switch off fade-in for every
            // decorator below it.
            if (this.IsVisible && this.IsLoaded && FadeDecorator.GetFadeInEffectEnabled(this))
            {
                if (GetDisableAfterFirstFadeIn(this))
                {
                    // Clearing the property locally stops later visibility changes from replaying
                    // the fade-in.
                    SetFadeInEffectEnabled(this, false);
                }

                this.BeginFadeInAnimation();
            }
        }

        private static void OnDesiredVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // If the desired visibility is set directly to FadeDecorator,
            // or set to first child of the FadeDecorator.
            var fadeDecorator = (d as FadeDecorator) ?? UiUtils.FindParent<FadeDecorator>(d);
            if (fadeDecorator != null)
            {
                fadeDecorator.OnDesiredVisibilityChanged(e);
                return;
            }

            // With no decorator around it, the element takes the new visibility at once, without
            // animation.
            if (d is UIElement element)
            {
                element.Visibility = (Visibility)e.NewValue;
            }
        }

        private Visibility latestDesiredVisibility;

        private void OnDesiredVisibilityChanged(DependencyPropertyChangedEventArgs e)
        {
            var visibility = (Visibility)e.NewValue;
            this.latestDesiredVisibility = visibility;

            // Hiding waits until the fade-out finishes so the content stays visible during it;
            // before load there is nothing to animate, so it applies at once.
            if (visibility != Visibility.Visible && this.IsLoaded)
            {
                this.BeginFadeOutAnimation(() =>
                {
                    if (this.latestDesiredVisibility == visibility)
                    {
                        this.Visibility = visibility;
                    }
                });
            }
            else
            {
                this.Visibility = visibility;
            }
        }
        private void BeginFadeInAnimation()
        {
            // Opacity starts at 0.1, not 0, and the content slides from FadeInVector back to its
            // resting offset of zero.
            this.BeginAnimation(0.1, 1, this.FadeInVector, new Vector(), this.FadeInDuration);
        }

        private void BeginFadeOutAnimation(Action completedAction = null)
        {
            // Opacity ends at 0.1, so the faded content is not fully transparent until the
            // completed action hides or removes it.
            this.BeginAnimation(1, 0.1, new Vector(), this.FadeOutVector, this.FadeOutDuration, completedAction);
        }

        private void BeginAnimation(double opacityFrom, double opacityTo, Vector transFrom, Vector transTo, Duration duration, Action completedAction = null)
        {
            // A zero duration or an invisible decorator skips the storyboard but still runs the
            // completed action, so callers always get their callback.
            if (duration == new Duration(TimeSpan.Zero) || !this.IsVisible)
            {
                // No animation
                completedAction?.Invoke();
                return;
            }

            var opacityAnimation = new DoubleAnimation
            {
                From = opacityFrom,
                To = opacityTo,
                Duration = duration
            };
            Storyboard.SetTarget(opacityAnimation, this);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(OpacityProperty));

            var moveAnimationX = new DoubleAnimation
            {
                From = transFrom.X,
                To = transTo.X,
                Duration = duration,
                EasingFunction = MoveEasingFunction
            };
            Storyboard.SetTarget(moveAnimationX, this);
            // The path assumes RenderTransform is still the TranslateTransform set in the
            // constructor; replacing it breaks the X and Y animations.
            Storyboard.SetTargetProperty(moveAnimationX, new PropertyPath("RenderTransform.X"));

            var moveAnimationY = new DoubleAnimation
            {
                From = transFrom.Y,
                To = transTo.Y,
                Duration = duration,
                EasingFunction = MoveEasingFunction
            };
            Storyboard.SetTarget(moveAnimationY, this);
            Storyboard.SetTargetProperty(moveAnimationY, new PropertyPath("RenderTransform.Y"));

            var storyboard = new Storyboard();
            storyboard.Children.Add(opacityAnimation);
            storyboard.Children.Add(moveAnimationX);
            storyboard.Children.Add(moveAnimationY);
            storyboard.Completed += HandleStoryboardCompleted;
            storyboard.Begin();

            // Local methods
            void HandleStoryboardCompleted(object sender, EventArgs args)
            {
                // Unhooking the handler and removing the storyboard drops its hold on Opacity and
                // the transform, so the values return to their base values instead of staying at
                // the final frame.
                storyboard.Completed -= HandleStoryboardCompleted;
                storyboard.Remove();

                completedAction?.Invoke();
            }
        }

        #endregion

        #region Attached properties

        /// <summary>
        /// Identifies the <see cref="FadeInDuration"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FadeInDurationProperty =
            DependencyProperty.Register(
                "FadeInDuration",
                typeof(Duration),
                typeof(FadeDecorator),
                new PropertyMetadata(new Duration(TimeSpan.FromMilliseconds(250))));

        /// <summary>
        /// Identifies the <see cref="FadeOutDuration"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FadeOutDurationProperty =
            DependencyProperty.Register(
                "FadeOutDuration",
                typeof(Duration),
                typeof(FadeDecorator),
                new PropertyMetadata(new Duration(TimeSpan.FromMilliseconds(250))));

        /// <summary>
        /// Identifies the <see cref="FadeInVector" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FadeInVectorProperty =
            DependencyProperty.Register(
                "FadeInVector",
                typeof(Vector),
                typeof(FadeDecorator),
                new PropertyMetadata(default(Vector)));

        /// <summary>
        /// Identifies the <see cref="FadeOutVector" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FadeOutVectorProperty =
            DependencyProperty.Register(
                "FadeOutVector",
                typeof(Vector),
                typeof(FadeDecorator),
                new PropertyMetadata(default(Vector)));

        /// <summary>
        /// Identifies the <see cref="MoveEasingFunction" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty MoveEasingFunctionProperty =
            DependencyProperty.Register(
                "MoveEasingFunction",
                typeof(IEasingFunction),
                typeof(FadeDecorator),
                new PropertyMetadata());

        /// <summary>
        /// Desired visibility attached property.
        /// </summary>
        public static readonly DependencyProperty DesiredVisibilityProperty =
            DependencyProperty.RegisterAttached(
                "DesiredVisibility",
                typeof(Visibility),
                typeof(FadeDecorator),
                new PropertyMetadata(Visibility.Visible, OnDesiredVisibilityChanged));

        /// <summary>
        /// Fade in enabled attached property.
        /// </summary>
        public static readonly DependencyProperty FadeInEffectEnabledProperty =
            DependencyProperty.RegisterAttached(
                "FadeInEffectEnabled",
                typeof(bool),
                typeof(FadeControlHelper),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Disable after first fade in attached property.
        /// </summary>
        public static readonly DependencyProperty DisableAfterFirstFadeInProperty =
            DependencyProperty.RegisterAttached(
                "DisableAfterFirstFadeIn",
                typeof(bool),
                typeof(FadeDecorator),
                new PropertyMetadata(false));
        #endregion
    }
}
