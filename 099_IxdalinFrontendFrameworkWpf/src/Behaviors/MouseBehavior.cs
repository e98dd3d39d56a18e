using System.Windows;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Provides access to additional properties for specifying how the user may interact with an element.
    /// </summary>
    public static class MouseBehavior
    {
        /// <summary>
        /// Identifies the System.Windows.Controls.MouseBehavior.Enabled attached property.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(MouseBehavior), new FrameworkPropertyMetadata(OnEnabledChanged));

        /// <summary>
        /// Sets the value of the System.Windows.Controls.MouseBehavior.Enabled attached property.
        /// </summary>
        /// <param name="obj">The object to which the attached property is written.</param>
        /// <param name="value">Determines whether the events for the System.Windows.Controls.MouseBehavior are enabled.</param>
        public static void SetEnabled(DependencyObject obj, bool value)
        {
            // A null object is ignored instead of throwing.
            obj?.SetValue(EnabledProperty, value);
        }

        /// <summary>
        /// Gets the value of the System.Windows.Controls.MouseBehavior.Enabled attached property from a System.Windows.DependencyObject.
        /// </summary>
        /// <param name="obj">The object from which the System.Windows.Controls.MouseBehavior.Enabled property value is read.</param>
        /// <returns>
        /// True, if the events for the System.Windows.Controls.MouseBehavior are enabled; otherwise, false.
        /// </returns>
        public static bool GetEnabled(DependencyObject obj)
        {
            // A null object reads as false, the same as an unset property.
            return (bool)(obj?.GetValue(EnabledProperty) ?? false);
        }

        /// <summary>
        /// Identifies the System.Windows.Controls.MouseBehavior.MouseEnterCommand attached property.
        /// </summary>
        public static readonly DependencyProperty MouseEnterCommandProperty =
            DependencyProperty.RegisterAttached("MouseEnterCommand", typeof(ICommand), typeof(MouseBehavior), new FrameworkPropertyMetadata(OnCommandChanged));

        /// <summary>
        /// Sets the value of the System.Windows.Controls.MouseBehavior.MouseEnterCommand attached property.
        /// </summary>
        /// <param name="obj">The object to which the attached property is written.</param>
        /// <param name="value">The mouse enter command to set.</param>
        public static void SetMouseEnterCommand(DependencyObject obj, ICommand value)
        {
            obj?.SetValue(MouseEnterCommandProperty, value);
        }

        /// <summary>
        /// Returns the value of the System.Windows.Controls.MouseBehavior.MouseEnterCommand  attached from a System.Windows.DependencyObject.
        /// </summary>
        /// <param name="obj">The object from which the System.Windows.Controls.MouseBehavior.MouseEnterCommand property value is read.</param>
        /// <returns>
        /// The mouse enter command.
        /// </returns>
        public static ICommand GetMouseEnterCommand(DependencyObject obj)
        {
            // A null object or unset property yields null, which is why the handlers call Execute
            // through ?.
            return (ICommand)obj?.GetValue(MouseEnterCommandProperty);
        }

        /// <summary>
        /// Identifies the System.Windows.Controls.MouseBehavior.MouseLeaveCommand attached property.
        /// </summary>
        public static readonly DependencyProperty MouseLeaveCommandProperty =
            DependencyProperty.RegisterAttached("MouseLeaveCommand", typeof(ICommand), typeof(MouseBehavior), new FrameworkPropertyMetadata(OnCommandChanged));

        /// <summary>
        /// Sets the value of the System.Windows.Controls.MouseBehavior.MouseLeaveCommand attached property.
        /// </summary>
        /// <param name="obj">The object to which the attached property is written.</param>
        /// <param name="value">The mouse leave command to set.</param>
        public static void SetMouseLeaveCommand(DependencyObject obj, ICommand value)
        {
            obj?.SetValue(MouseLeaveCommandProperty, value);
        }

        /// <summary>
        /// Returns the value of the System.Windows.Controls.MouseBehavior.MouseLeaveCommand  attached from a System.Windows.DependencyObject.
        /// </summary>
        /// <param name="obj">The object from which the System.Windows.Controls.MouseBehavior.MouseLeaveCommand property value is read.</param>
        /// <returns>
        /// The mouse leave command.
        /// </returns>
        public static ICommand GetMouseLeaveCommand(DependencyObject obj)
        {
            return (ICommand)obj?.GetValue(MouseLeaveCommandProperty);
        }

        /// <summary>
        /// Identifies the System.Windows.Controls.MouseBehavior.IsLeftButtonPressed attached property.
        /// </summary>
        private static readonly DependencyPropertyKey IsLeftButtonPressedPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("IsLeftButtonPressed", typeof(bool), typeof(MouseBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the System.Windows.Controls.MouseBehavior.MouseLeftButtonUpCommand attached property.
        /// </summary>
        public static readonly DependencyProperty MouseLeftButtonUpCommandProperty =
            DependencyProperty.RegisterAttached("MouseLeftButtonUpCommand", typeof(ICommand), typeof(MouseBehavior), new FrameworkPropertyMetadata(OnCommandChanged));

        /// <summary>
        /// Sets the value of the System.Windows.Controls.MouseBehavior.MouseLeftButtonUpCommand attached property.
        /// </summary>
        /// <param name="obj">The object to which the attached property is written.</param>
        /// <param name="value">The mouse left button up command to set.</param>
        public static void SetMouseLeftButtonUpCommand(DependencyObject obj, ICommand value)
        {
            obj?.SetValue(MouseLeftButtonUpCommandProperty, value);
        }

        /// <summary>
        /// Returns the value of the System.Windows.Controls.MouseBehavior.MouseLeftButtonUpCommand  attached from a System.Windows.DependencyObject.
        /// </summary>
        /// <param name="obj">The object from which the System.Windows.Controls.MouseBehavior.MouseLeftButtonUpCommand property value is read.</param>
        /// <returns>
        /// The mouse left button up command.
        /// </returns>
        public static ICommand GetMouseLeftButtonUpCommand(DependencyObject obj)
        {
            return (ICommand)obj?.GetValue(MouseLeftButtonUpCommandProperty);
        }

        /// <summary>
        /// Sets the value of the System.Windows.Controls.MouseBehavior.IsLeftButtonPressed attached property.
        /// </summary>
        /// <param name="obj">The object to which the attached property is written.</param>
        /// <param name="value">Specifies whether the left mouse button is currently pressed.</param>
        private static void SetIsLeftButtonPressed(DependencyObject obj, object value)
        {
            // The flag is read-only to outside code, so writes go through the private key. The
            // value must be a boxed bool or SetValue throws ArgumentException.
            obj?.SetValue(IsLeftButtonPressedPropertyKey, value);
        }

        /// <summary>
        /// Gets the value of the System.Windows.Controls.MouseBehavior.IsLeftButtonPressed attached property from a System.Windows.DependencyObject.
        /// </summary>
        /// <param name="obj">The object from which the System.Windows.Controls.MouseBehavior.IsLeftButtonPressed property value is read.</param>
        /// <returns>
        /// True, if the left mouse button is currently pressed; otherwise, false.
        /// </returns>
        public static bool GetIsLeftButtonPressed(DependencyObject obj)
        {
            // IsLeftButtonPressedProperty is initialized from the private key, and static fields
            // initialize in textual order, so the key must stay declared above it. A null object
            // or unset flag reads as false.
            return (bool)(obj?.GetValue(IsLeftButtonPressedProperty) ?? false);
        }

        /// <summary>
        /// Identifies the System.Windows.Controls.MouseBehavior.IsLeftButtonPressed dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLeftButtonPressedProperty =
            IsLeftButtonPressedPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the System.Windows.Controls.MouseBehavior.IsRightButtonPressed attached property.
        /// </summary>
        private static readonly DependencyPropertyKey IsRightButtonPressedPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("IsRightButtonPressed", typeof(bool), typeof(MouseBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Sets the value of the System.Windows.Controls.MouseBehavior.IsRightButtonPressed attached property.
        /// </summary>
        /// <param name="obj">The object to which the attached property is written.</param>
        /// <param name="value">Specifies whether the right mouse button is currently pressed.</param>
        private static void SetIsRightButtonPressed(DependencyObject obj, object value)
        {
            obj?.SetValue(IsRightButtonPressedPropertyKey, value);
        }

        /// <summary>
        /// Gets the value of the System.Windows.Controls.MouseBehavior.IsRightButtonPressed attached property from a System.Windows.DependencyObject.
        /// </summary>
        /// <param name="obj">The object from which the System.Windows.Controls.MouseBehavior.IsRightButtonPressed property value is read.</param>
        /// <returns>
        /// True, if the right mouse button is currently pressed; otherwise, false.
        /// </returns>
        public static bool GetIsRightButtonPressed(DependencyObject obj)
        {
            // The same ordering rule applies to IsRightButtonPressedPropertyKey. A null object or
            // unset flag reads as false.
            return (bool)(obj?.GetValue(IsRightButtonPressedProperty) ?? false);
        }

        /// <summary>
        /// Identifies the System.Windows.Controls.MouseBehavior.IsRightButtonPressed dependency property.
        /// </summary>
        public static readonly DependencyProperty IsRightButtonPressedProperty =
            IsRightButtonPressedPropertyKey.DependencyProperty;

        /// <summary>
        /// Called when the value of the System.Windows.Controls.MouseBehavior.Enabled property changed.
        /// </summary>
        private static void OnEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property may only be attached to a FrameworkElement; any other DependencyObject
            // throws InvalidCastException here once Enabled changes.
            FrameworkElement element = (FrameworkElement)d;
            if ((bool)e.NewValue)
            {
                element.MouseEnter += OnMouseEnter;
                element.MouseLeave += OnMouseLeave;
                // MouseDown and MouseUp share one handler because it only mirrors the current
                // button state and never needs to know which event fired.
                element.MouseDown += OnMouseButton;
                element.MouseUp += OnMouseButton;
                // MouseLeftButtonUp is raised in addition to MouseUp for the same release, so a
                // left release both updates the flags and runs the command.
                element.MouseLeftButtonUp += OnMouseLeftButtonUp;
            }
            else
            {
                // Removing a handler that was never added does nothing, so disabling an element
                // that was never enabled leaves it unchanged.
                element.MouseEnter -= OnMouseEnter;
                element.MouseLeave -= OnMouseLeave;
                element.MouseDown -= OnMouseButton;
                element.MouseUp -= OnMouseButton;
                element.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            }
        }

        /// <summary>
        /// Called when the value of the System.Windows.Controls.MouseBehavior.MouseEnterCommand,
        /// the System.Windows.Controls.MouseBehavior.MouseLeaveCommand or
        /// the System.Windows.Controls.MouseBehavior.MouseLeftButtonUpCommand property changed.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting, changing or even clearing any of the three commands forces Enabled to true,
            // so markup needs only the command. A later explicit Enabled of false detaches the
            // handlers while the commands stay set. WPF calls OnEnabledChanged only when the value
            // actually changes, so repeated calls here never subscribe the handlers twice.
            SetEnabled(d, true);
        }

        /// <summary>
        /// Called, when the mouse enters the element.
        /// </summary>
        private static void OnMouseEnter(object sender, MouseEventArgs e)
        {
            // The MouseEventArgs become the command parameter. Execute runs without a CanExecute
            // check, and an unset command is skipped.
            GetMouseEnterCommand((FrameworkElement)sender)?.Execute(e);
        }

        /// <summary>
        /// Called, when the mouse leaves the element.
        /// </summary>
        private static void OnMouseLeave(object sender, MouseEventArgs e)
        {
            FrameworkElement frameworkElement = (FrameworkElement)sender;
            GetMouseLeaveCommand(frameworkElement)?.Execute(e);
            // Both flags are reset on leave because, without mouse capture, a release outside the
            // element raises no MouseUp here and the flags would otherwise stay true.
            SetIsLeftButtonPressed(frameworkElement, false);
            SetIsRightButtonPressed(frameworkElement, false);
        }

        /// <summary>
        /// Called, when a mouse button is pressed or released.
        /// </summary>
        private static void OnMouseButton(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement frameworkElement = (FrameworkElement)sender;
            // Both flags come from the event's full button state, not just the button that
            // changed, so pressing right while left is held keeps left true, and each release
            // clears only its own flag.
            SetIsLeftButtonPressed(frameworkElement, e.LeftButton == MouseButtonState.Pressed);
            SetIsRightButtonPressed(frameworkElement, e.RightButton == MouseButtonState.Pressed);
        }

        /// <summary>
        /// Called, when the left mouse button is up.
        /// </summary>
        private static void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Without mouse capture, this runs for any left release over the element, whether or
            // not the press began on it.
            GetMouseLeftButtonUpCommand((FrameworkElement)sender)?.Execute(e);
        }
    }
}
