using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Provides focus related behaviors usable with attached properties in XAML.
    /// </summary>
    public class FocusBehavior : DependencyObject
    {
        #region Public Dependency Properties
        /// <summary>
        /// A dependency property for commands to be executed when the element gets the focus.
        /// </summary>
        public static readonly DependencyProperty ExecuteOnFocusProperty = DependencyProperty.RegisterAttached("ExecuteOnFocus", typeof(ICommand), typeof(FocusBehavior), new PropertyMetadata(OnExecuteOnFocusPropertyChanged));

        /// <summary>
        /// A dependency property for commands to be executed when the element loses the focus.
        /// </summary>
        public static readonly DependencyProperty ExecuteOnLostFocusProperty = DependencyProperty.RegisterAttached("ExecuteOnLostFocus", typeof(ICommand), typeof(FocusBehavior), new PropertyMetadata(OnExecuteOnLostFocusPropertyChanged));
        
        /// <summary>
        /// A dependency property for enabling the focus on click behavior.
        /// </summary>
        public static readonly DependencyProperty FocusOnClickProperty = DependencyProperty.RegisterAttached("FocusOnClick", typeof(bool?), typeof(FocusBehavior), new PropertyMetadata(OnFocusOnClickPropertyChanged));

        /// <summary>
        /// A dependency property for enabling the focus on visible behavior.
        /// </summary>
        public static readonly DependencyProperty FocusOnVisibleProperty = DependencyProperty.RegisterAttached("FocusOnVisible", typeof(bool?), typeof(FocusBehavior), new PropertyMetadata(OnFocusOnVisiblePropertyChanged));

        /// <summary>
        /// A dependency property for a control that receives the focus when the focus on click behavior is enabled.
        /// </summary>
        public static readonly DependencyProperty FocusedElementProperty = DependencyProperty.RegisterAttached("FocusedElement", typeof(object), typeof(FocusBehavior));

        /// <summary>
        /// Dependency property for moving focus to the next control once the control is loaded.
        /// </summary>
        public static readonly DependencyProperty FocusFirstProperty =
            DependencyProperty.RegisterAttached("FocusFirst", typeof(bool), typeof(FocusBehavior), new PropertyMetadata(false, OnFocusFirstPropertyChanged));
        #endregion

        #region Public Getters and Setters
        /// <summary>
        /// Sets a value for <see cref="ExecuteOnFocusProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="value">The new value for the dependency property.</param>
        public static void SetExecuteOnFocus(DependencyObject obj, object value)
        {
            // Expects an ICommand or null; any other type throws inside SetValue.
            obj?.SetValue(ExecuteOnFocusProperty, value);
        }

        /// <summary>
        /// Gets a value for <see cref="FocusOnClickProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <returns>Whether the focus on click behavior is enabled.</returns>
        public static bool? GetFocusOnClick(DependencyObject obj)
        {
            // Null when never set, since the metadata gives no default.
            return obj?.GetValue(FocusOnClickProperty) as bool?;
        }

        /// <summary>
        /// Sets a value for <see cref="FocusOnClickProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="value">The new value for the dependency property.</param>
        public static void SetFocusOnClick(DependencyObject obj, bool? value)
        {
            obj?.SetValue(FocusOnClickProperty, value);
        }

        /// <summary>
        /// Gets a value for <see cref="FocusOnVisibleProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <returns>Whether the focus on visible behavior is enabled.</returns>
        public static bool? GetFocusOnVisible(DependencyObject obj)
        {
            return obj?.GetValue(FocusOnVisibleProperty) as bool?;
        }

        /// <summary>
        /// Sets a value for <see cref="FocusOnVisibleProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="value">The new value for the dependency property.</param>
        public static void SetFocusOnVisible(DependencyObject obj, bool? value)
        {
            obj?.SetValue(FocusOnVisibleProperty, value);
        }

        /// <summary>
        /// Gets a value for <see cref="FocusedElementProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <returns>The current focused element.</returns>
        public static object GetFocusedElement(DependencyObject obj)
        {
            return obj?.GetValue(FocusedElementProperty);
        }

        /// <summary>
        /// Sets a value for <see cref="FocusedElementProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="value">The new value for the dependency property.</param>
        public static void SetFocusedElement(DependencyObject obj, object value)
        {
            obj?.SetValue(FocusedElementProperty, value);
        }

        /// <summary>
        /// Gets a value for <see cref="ExecuteOnFocusProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <returns>The command executed when the element gets the focus.</returns>
        public static ICommand GetExecuteOnFocus(DependencyObject obj)
        {
            return obj?.GetValue(ExecuteOnFocusProperty) as ICommand;
        }

        /// <summary>
        /// Sets a value for <see cref="ExecuteOnLostFocusProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="value">The new value for the dependency property.</param>
        public static void SetExecuteOnLostFocus(DependencyObject obj, object value)
        {
            // Expects an ICommand or null, as with SetExecuteOnFocus.
            obj?.SetValue(ExecuteOnLostFocusProperty, value);
        }

        /// <summary>
        /// Gets a value for <see cref="ExecuteOnLostFocusProperty"/> dependency property.
        /// </summary>
        /// <param name="obj">Reference to a <see cref="DependencyObject"/>.</param>
        /// <returns>The command executed when the element loses the focus.</returns>
        public static ICommand GetExecuteOnLostFocus(DependencyObject obj)
        {
            return obj?.GetValue(ExecuteOnLostFocusProperty) as ICommand;
        }

        /// <summary>
            /// Gets whether focus should be moved to the next control once constructed.
            /// </summary>
            /// <param name="control">The <see cref="Control"/> containing the <see cref="FocusFirstProperty"/>.</param>
            /// <returns><c>True</c> when focus should be transferred; otherwise <c>false</c>.</returns>
        public static bool GetFocusFirst(Control control)
        {
            // An unset value reads as false. The nullable cast also lets a null control yield
            // false.
            return (bool?)control?.GetValue(FocusFirstProperty) ?? false;
        }

        /// <summary>
        /// Sets whether focus should be moved to the next control once constructed.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> containing the <see cref="FocusFirstProperty"/>.</param>
        /// <param name="value"><c>True</c> when focus should be transferred; otherwise <c>false</c>.</param>
        public static void SetFocusFirst(Control control, bool value)
        {
            control?.SetValue(FocusFirstProperty, value);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets called when <see cref="FocusOnClickProperty"/> has been changed.
        /// </summary>
        /// <param name="d">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="e">The event data.</param>
        private static void OnFocusOnClickPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Values set on targets that are not FrameworkElements are stored but have no effect.
            if (!(d is FrameworkElement element))
            {
                return;
            }

            // The target is read at click time, so FocusedElement can change later without setting
            // this property again. Only a FrameworkElement target is focused; other values are
            // ignored. MouseDown bubbles, so clicks on children count unless a child has already
            // marked the event handled.
            MouseButtonEventHandler onMouseDown = (sender, args) =>
            {
                (GetFocusedElement(element) as FrameworkElement)?.Focus();
            };

            if (e.OldValue != null)
            {
                element.MouseDown -= onMouseDown;
            }
            // Any non-null value subscribes, so false turns the behaviour on just as true does.
            if (e.NewValue != null)
            {
                element.MouseDown += onMouseDown;
            }
        }

        /// <summary>
        /// Gets called when <see cref="FocusOnVisibleProperty"/> has been changed.
        /// </summary>
        /// <param name="d">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="e">The event data.</param>
        private static void OnFocusOnVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element))
            {
                return;
            }

            DependencyPropertyChangedEventHandler isVisibleHandler = (sender, args) =>
            {
                // IsVisibleChanged carries bool values. Focus is taken only when the element
                // becomes visible, and Focus returns false without throwing when the element
                // cannot take focus.
                if ((bool)args.NewValue)
                {
                    element.Focus();
                }
            };

            if (e.OldValue != null)
            {
                element.IsVisibleChanged -= isVisibleHandler;
            }
            // As with FocusOnClick, any non-null value subscribes, including false.
            if (e.NewValue != null)
            {
                element.IsVisibleChanged += isVisibleHandler;
            }
        }

        /// <summary>
        /// Gets called when <see cref="ExecuteOnFocusProperty"/> has been changed.
        /// </summary>
        /// <param name="d">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="e">The event data.</param>
        private static void OnExecuteOnFocusPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element))
            {
                return;
            }

            RoutedEventHandler gotFocusHandler = OnElementGotFocus;

            if (e.OldValue != null)
            {
                element.GotFocus -= gotFocusHandler;
            }

            if (e.NewValue != null)
            {
                element.GotFocus += gotFocusHandler;
            }
        }

        /// <summary>
        /// Gets called when <see cref="ExecuteOnLostFocusProperty"/> has been changed.
        /// </summary>
        /// <param name="d">Reference to a <see cref="DependencyObject"/>.</param>
        /// <param name="e">The event data.</param>
        private static void OnExecuteOnLostFocusPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element))
            {
                return;
            }

            RoutedEventHandler lostFocusHandler = OnElementLostFocus;

            if (e.OldValue != null)
            {
                element.LostFocus -= lostFocusHandler;
            }

            if (e.NewValue != null)
            {
                element.LostFocus += lostFocusHandler;
            }
        }

        /// <summary>
        /// Executes the <see cref="ExecuteOnFocusProperty"/> command when the element gets the focus.
        /// </summary>
        /// <param name="sender">The element the handler is attached to.</param>
        /// <param name="args">The event data.</param>
        private static void OnElementGotFocus(object sender, RoutedEventArgs args)
        {
            // The command is read when focus arrives, so binding a new one takes effect
            // without subscribing again. GotFocus bubbles, so this also runs when a descendant
            // gains focus. Execute gets null, and CanExecute is not consulted.
            GetExecuteOnFocus(sender as DependencyObject)?.Execute(null);
        }

        /// <summary>
        /// Executes the <see cref="ExecuteOnLostFocusProperty"/> command when the element loses the focus.
        /// </summary>
        /// <param name="sender">The element the handler is attached to.</param>
        /// <param name="args">The event data.</param>
        private static void OnElementLostFocus(object sender, RoutedEventArgs args)
        {
            // Unlike ExecuteOnFocus, the parameter is the element's DataContext at the moment
            // focus leaves. LostFocus also bubbles up from descendants.
            if (sender is FrameworkElement element)
            {
                GetExecuteOnLostFocus(element)?.Execute(element.DataContext);
            }
        }

        /// <summary>
        /// Changes <see cref="FocusFirstProperty"/> when it has been changed.
        /// </summary>
        /// <param name="obj">The sender being changed.</param>
        /// <param name="args">The event data.</param>
        private static void OnFocusFirstPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Unlike the other behaviours, this one needs a Control, not any FrameworkElement.
            // Setting false attaches nothing.
            if (!(obj is Control control) || !(args.NewValue is bool))
            {
                return;
            }

            if ((bool)args.NewValue)
            {
                // A handler is added each time the value becomes true. Loaded can fire again when
                // the control re-enters the visual tree, so the move can repeat.
                control.Loaded += (sender, e) =>
                {
                    // Next starts from this control in tab order. Focus therefore goes to the
                    // element after it, or to its first focusable child, rather than to the
                    // control itself.
                    control?.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                };
            }
        }
        #endregion
    }
}
