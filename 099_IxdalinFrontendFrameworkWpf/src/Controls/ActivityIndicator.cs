namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Shows an animation only for activity that lasts longer than DelayTime, and then keeps it
    /// shown for at least MinimumShowTime. With the defaults of 500 and 1500 ms, activity lasting
    /// 300 ms shows nothing, while activity lasting 800 ms shows the animation from 500 ms to 2000
    /// ms.
    /// </summary>
    public class ActivityIndicator : ContentControl
    {
        public static readonly DependencyProperty DelayTimeProperty
            = DependencyProperty.Register(
                nameof(DelayTime),
                typeof(int),
                typeof(ActivityIndicator),
                new PropertyMetadata(500));

        public static readonly DependencyProperty MinimumShowTimeProperty
            = DependencyProperty.Register(
                nameof(MinimumShowTime),
                typeof(int),
                typeof(ActivityIndicator),
                new PropertyMetadata(1500));

        public static readonly DependencyProperty IsActiveProperty
            = DependencyProperty.Register(
                nameof(IsActive),
                typeof(bool),
                typeof(ActivityIndicator),
                new PropertyMetadata(false, OnIsActivePropertyChanged));

        public static readonly DependencyProperty IsShowingAnimationProperty
            = DependencyProperty.Register(
                nameof(IsShowingAnimation),
                typeof(bool),
                typeof(ActivityIndicator),
                new PropertyMetadata(false));

        /// <summary>
        /// Set when IsActive turns false while a wait is pending. The pending continuation checks
        /// it after each wait, and a reactivation clears it again.
        /// </summary>
        private bool isStopped;

        private ActivityState state;

        static ActivityIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ActivityIndicator),
                new FrameworkPropertyMetadata(typeof(ActivityIndicator)));
        }

        /// <summary>
        /// Gets or sets the time before the activity together with an animation is shown.
        /// </summary>
        /// <value>The time interval in milliseconds.</value>
        public int DelayTime
        {
            get => (int)this.GetValue(DelayTimeProperty);

            set => this.SetValue(DelayTimeProperty, value);
        }

        /// <summary>
        /// Gets or sets the minimum time that the activity indicator is shown with an animation.
        /// </summary>
        /// <value>The time in milliseconds.</value>
        public int MinimumShowTime
        {
            get => (int)this.GetValue(MinimumShowTimeProperty);

            set => this.SetValue(MinimumShowTimeProperty, value);
        }

        /// <summary>
        /// Gets or sets whether the activity indicator is active.
        /// </summary>
        /// <value><c>true</c> if tasks are active; otherwise, <c>false</c>.</value>
        public bool IsActive
        {
            get => (bool)this.GetValue(IsActiveProperty);

            set => this.SetValue(IsActiveProperty, value);
        }

        /// <summary>
        /// Gets or sets whether the activity indicator is showing an animation.
        /// </summary>
        /// <value><c>true</c> if an animation is shown; otherwise, <c>false</c>.</value>
        public bool IsShowingAnimation
        {
            get => (bool)this.GetValue(IsShowingAnimationProperty);

            set => this.SetValue(IsShowingAnimationProperty, value);
        }

        private static void OnIsActivePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ActivityIndicator control)
            {
                control.ActivityChanged((bool)e.NewValue, (bool)e.OldValue);
            }
        }

        /// <summary>
        /// The awaits resume on the UI thread (ConfigureAwait(true)) because IsShowingAnimation is
        /// a dependency property and must be set on the dispatcher thread.
        /// </summary>
        private async void ActivityChanged(bool isActive, bool isActiveOld)
        {
            if (!isActiveOld && isActive)
            {
                switch (this.state)
                {
                    case ActivityState.Initial:
                        // The state leaves Initial before the first await, so further toggles
                        // during the waits only flip isStopped and never start a second sequence.
                        this.state = ActivityState.Delayed;
                        this.isStopped = false;
                        await Task.Delay(this.DelayTime).ConfigureAwait(true);
                        if (this.isStopped)
                        {
                            this.state = ActivityState.Initial;
                            this.isStopped = false;
                            break;
                        }
                        else
                        {
                            this.state = ActivityState.EnforceAnimation;
                            this.IsShowingAnimation = true;
                        }

                        // The animation is now shown. A deactivation during this wait only sets
                        // isStopped, so the animation stays up until MinimumShowTime has passed.
                        await Task.Delay(this.MinimumShowTime).ConfigureAwait(true);
                        if (this.isStopped)
                        {
                            this.state = ActivityState.Initial;
                            this.isStopped = false;
                            this.IsShowingAnimation = false;
                            break;
                        }
                        else
                        {
                            // From here on, only a change to inactive hides the animation.
                            this.state = ActivityState.Animation;
                        }

                        break;
                    case ActivityState.Animation:
                        // Nothing to do here.
                        break;
                    case ActivityState.Delayed:
                    case ActivityState.EnforceAnimation:
                        // Reactivated before the pending wait finished, so the running sequence
                        // carries on as if the activity had never stopped.
                        this.isStopped = false;
                        break;
                }
            }
            else if (isActiveOld && !isActive)
            {
                switch (this.state)
                {
                    case ActivityState.Initial:
                        // Nothing to do here.
                        break;
                    case ActivityState.Delayed:
                    case ActivityState.EnforceAnimation:
                        // A wait is still pending. Its continuation resets the state and hides the
                        // animation if it is shown.
                        this.isStopped = true;
                        break;
                    case ActivityState.Animation:
                        this.IsShowingAnimation = false;
                        this.state = ActivityState.Initial;
                        this.isStopped = false;
                        break;
                }
            }
        }

        /// <summary>
        /// The state of the activity indicator.
        /// </summary>
        /// <remarks>
        /// The states are:
        ///  - Initial: The activity changes to active but the delay is not yet fully elapsed.
        ///  - Delayed: The activity changes to inactive during the delay.
        ///  - EnforceAnimation: The activity changes to inactive while the minimum show time is enforced.
        ///  - Animation: The activity indicator is showing the activity.
        /// </remarks>
        private enum ActivityState
        {
            /// <summary>
            /// As used above: Initial is idle, Delayed waits out DelayTime, EnforceAnimation waits
            /// out MinimumShowTime with the animation shown, and Animation keeps it shown until
            /// deactivation.
            /// </summary>
            Initial = 0,
            Delayed = 1,
            EnforceAnimation = 2,
            Animation = 3
        }
    }
}
