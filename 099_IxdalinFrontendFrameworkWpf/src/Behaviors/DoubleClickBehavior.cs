using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// wpf attached behavior implementation for handling double click event.
    /// </summary>
    public static class DoubleClickBehavior
    {
        /// <summary>
        /// double click command dependency property
        /// </summary>
        public static readonly DependencyProperty DoubleClickProperty =
            DependencyProperty.RegisterAttached("DoubleClick",
            typeof(ICommand),
            typeof(DoubleClickBehavior),
            new FrameworkPropertyMetadata(null, OnDoubleClickChanged));

        /// <summary>
        /// Gets the current commmand.
        /// </summary>
        /// <param name="target">The target to gets the double click command from.</param>
        /// <returns>The double click command.</returns>
        public static ICommand GetDoubleClick(DependencyObject target)
        {
            ArgumentGuard.VerifyNullObject(target, "target");
            return (ICommand)target.GetValue(DoubleClickProperty);
        }

        /// <summary>
        /// Sets the current commmand.
        /// </summary>
        /// <param name="target">The target to set the double click command on.</param>
        /// <param name="value">The double click command to set.</param>
        public static void SetDoubleClick(DependencyObject target, ICommand value)
        {
            ArgumentGuard.VerifyNullObject(target, "target");
            target.SetValue(DoubleClickProperty, value);
        }

        /// <summary>
        /// command parameter dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter",
            typeof(object), typeof(DoubleClickBehavior));

        /// <summary>
        /// gets the current command parameter.
        /// </summary>
        /// <param name="target">The target to get the command parameter from.</param>
        /// <returns>The command parameter to get.</returns>
        public static object GetCommandParameter(DependencyObject target)
        {
            ArgumentGuard.VerifyNullObject(target, "target");
            return target.GetValue(CommandParameterProperty);
        }

        /// <summary>
        /// Sets the current command parameter
        /// </summary>
        /// <param name="target">The target to set the commmand parameter on.</param>
        /// <param name="value">The command parameter to set.</param>
        public static void SetCommandParameter(DependencyObject target, object value)
        {
            ArgumentGuard.VerifyNullObject(target, "target");
            target.SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// dependency property for user selected
        /// double click command.
        /// </summary>
        public static readonly DependencyProperty MouseUpDoubleClickProperty = DependencyProperty.RegisterAttached(
            "MouseUpDoubleClick",
            typeof(ICommand),
            typeof(DoubleClickBehavior),
            new PropertyMetadata(OnMouseUpDoubleClickPropertyChange));

        public static void SetMouseUpDoubleClick(DependencyObject target, object value)
        {
            target?.SetValue(MouseUpDoubleClickProperty, value);
        }

        public static ICommand GetMouseUpDoubleClick(DependencyObject target)
        {
            return target?.GetValue(MouseUpDoubleClickProperty) as ICommand;
        }

        /// <summary>
        /// Dependency property if the data context of the original source should be used.
        /// </summary>
        public static readonly DependencyProperty UseDataContextOfOriginalSourceAsCommandParameterProperty =
            DependencyProperty.RegisterAttached("UseDataContextOfOriginalSourceAsCommandParameter",
                                                typeof(bool), typeof(DoubleClickBehavior),
                                                new FrameworkPropertyMetadata(false));

        public static void SetUseDataContextOfOriginalSourceAsCommandParameter(DependencyObject target, object value)
        {
            target?.SetValue(UseDataContextOfOriginalSourceAsCommandParameterProperty, value);
        }

        public static bool GetUseDataContextOfOriginalSourceAsCommandParameter(DependencyObject target)
        {
            // Casting the result of a null target to bool throws, unlike the other accessors that
            // tolerate null.
            return (bool)target?.GetValue(UseDataContextOfOriginalSourceAsCommandParameterProperty);
        }

        /// <summary>
        /// Only Control exposes MouseDoubleClick, so the command is ignored on other elements.
        /// </summary>
        private static void OnDoubleClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Control;
            if (control != null)
            {
                // The handler is added only on the change from null to a command, and removed only
                // on the change back to null. Swapping one command for another keeps the single
                // subscription and avoids a double subscription.
                if (e.NewValue != null && e.OldValue == null)
                {
                    control.MouseDoubleClick += ElementMouseDoubleClick;
                    return;
                }
                if (e.NewValue == null && e.OldValue != null)
                {
                    control.MouseDoubleClick -= ElementMouseDoubleClick;
                }
            }
        }

        private static void ElementMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var element = (UIElement)sender;
            var treeViewItem = sender as TreeViewItem;
            // TreeViewItem double clicks bubble up through every ancestor item, so only the
            // selected item runs the command. Otherwise each parent would run it too.
            if (treeViewItem != null && !treeViewItem.IsSelected)
            {
                return;
            }
            ICommand command = GetDoubleClick(element);
            object commandParameter = GetCommandParameter(element, e.OriginalSource);

            if (command != null && command.CanExecute(commandParameter))
            {
                command.Execute(commandParameter);
                // The event is marked handled only when the command ran, so an ignored click can
                // still reach other handlers.
                e.Handled = true;
            }
        }

        /// <summary>
        /// When the flag is set, the clicked element's data context is used, for example the row
        /// under the mouse, and the stored CommandParameter is ignored.
        /// </summary>
        private static object GetCommandParameter(UIElement element, object originalSource)
        {
            if (GetUseDataContextOfOriginalSourceAsCommandParameter(element))
            {
                // A non-FrameworkElement source, such as a Run inside text, gives a null
                // parameter.
                return (originalSource as FrameworkElement)?.DataContext;
            }
                
            return GetCommandParameter(element);
        }

        private static void OnMouseUpDoubleClickPropertyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if (element != null)
            {
                // The old handler is removed before the new one is added, so changing the command
                // never leaves two subscriptions.
                if (e.OldValue != null)
                {
                    element.MouseLeftButtonDown -= OnMouseLeftButtonDown;
                }
                if (e.NewValue != null)
                {
                    element.MouseLeftButtonDown += OnMouseLeftButtonDown;
                }
            }
        }

        private static void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            var source = sender;
            var element = source as UIElement;
            // Only the second press of a double click arms the release handler. The command then
            // runs on the following button release instead of on the press.
            if (element != null && args.ClickCount == 2)
            {
                // The release must come within 500 ms of the second press. After that the tick
                // unhooks the release handler, so a later single click does not run the command.
                var doubleClickTimer = new DispatcherTimer { Interval = new TimeSpan(0, 0, 0, 0, 500) };
                doubleClickTimer.Tick += delegate 
                {
                    element.MouseLeftButtonUp -= OnMouseLeftButtonUp;
                    doubleClickTimer.Stop();
                };
                // The second press is consumed, so controls below do not react to it, for example
                // by starting a drag.
                args.Handled = true;
                doubleClickTimer.Start();
                // The handler is added to the element carrying the attached command, which is
                // also the sender of the release the command is read from.
                element.MouseLeftButtonUp += OnMouseLeftButtonUp;
            }
        }

        private static void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs args)
        {
            var source = sender as DependencyObject;
            if (source != null)
            {
                args.Handled = true;
                ICommand command = GetMouseUpDoubleClick(source);
                var commandParameter = GetCommandParameter(source);
                // Unlike the other path, CanExecute is not checked here, and a missing command
                // does nothing.
                command?.Execute(commandParameter);
            }
        }
    }
}
