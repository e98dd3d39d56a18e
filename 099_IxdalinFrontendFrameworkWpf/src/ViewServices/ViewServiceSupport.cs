/*
 * Attached properties that let XAML work with the view service. ViewService is inherited down the
 * element tree, so any element inside a window that carries it can look up its session.
 * ContainerWindowProperties applies WindowProperties to the hosting window once the element loads,
 * and ViewReturnCode makes a button close its session with that code. Lookups use TryFindSession
 * with the element's DataContext, so they only succeed where that DataContext is the shown view
 * model itself.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    public static class ViewServiceSupport
    {
        public static readonly DependencyProperty ContainerWindowPropertiesProperty =
            DependencyProperty.RegisterAttached("ContainerWindowProperties", typeof(WindowProperties), typeof(ViewServiceSupport), new PropertyMetadata(null, OnContainerWindowPropertiesChanged));

        public static readonly DependencyProperty ViewServiceProperty =
            DependencyProperty.RegisterAttached("ViewService", typeof(IViewService), typeof(ViewServiceSupport), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ViewReturnCodeProperty =
            DependencyProperty.RegisterAttached("ViewReturnCode", typeof(ViewReturnCode), typeof(ViewServiceSupport), new PropertyMetadata(null, OnViewReturnCodeChanged));

        public static void SetContainerWindowProperties(DependencyObject obj, WindowProperties value)
        {
            obj?.SetValue(ContainerWindowPropertiesProperty, value);
        }

        public static WindowProperties GetContainerWindowProperties(DependencyObject obj)
        {
            return (WindowProperties)obj?.GetValue(ContainerWindowPropertiesProperty);
        }

        public static void SetViewService(DependencyObject obj, IViewService value)
        {
            obj?.SetValue(ViewServiceProperty, value);
        }

        public static IViewService GetViewService(DependencyObject obj)
        {
            return (IViewService)obj?.GetValue(ViewServiceProperty);
        }

        public static void SetViewReturnCode(DependencyObject obj, ViewReturnCode value)
        {
            obj?.SetValue(ViewReturnCodeProperty, value);
        }

        public static ViewReturnCode GetViewReturnCode(DependencyObject obj)
        {
            return (ViewReturnCode)obj?.GetValue(ViewReturnCodeProperty);
        }

        private static void OnContainerWindowPropertiesChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj is FrameworkElement fe)
            {
                // Removing before adding keeps a single Loaded handler when the property changes
                // more than once before load.
                fe.Loaded -= OnLoaded;
                fe.Loaded += OnLoaded;
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var fe = (FrameworkElement)sender;
            // Properties are applied on the first load only.
            fe.Loaded -= OnLoaded;
            var parentWindow = Window.GetWindow(fe);
            if (parentWindow == null)
            {
                // element is not inside a window.
                return;
            }

            // don't apply any properties if dataContext doesn't match to viewmodel
            var viewSession = GetViewService(fe)?.TryFindSession(fe.DataContext);
            // This keeps properties declared inside a view from changing a window that belongs to
            // another view model. If no session is found, they apply only when the window's
            // DataContext is null.
            if (parentWindow.DataContext != viewSession?.ViewModel)
            {
                return;
            }

            GetContainerWindowProperties(fe)?.ApplyTo(parentWindow);
        }

        private static void OnViewReturnCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ButtonBase button)
            {
                if (e.NewValue != null)
                {
                    button.Click += OnButtonClick;
                    // A button without a Command gets one that does nothing. Clicks are handled by
                    // OnButtonClick either way.
                    button.Command = button.Command ?? new DelegateCommand(() => { });
                }
                else
                {
                    button.Click -= OnButtonClick;
                }
            }
        }

        private static void OnButtonClick(object sender, RoutedEventArgs e)
        {
            var button = (FrameworkElement)sender;
            var viewReturnCode = GetViewReturnCode(button);
            // Both the code and the service are read from the button itself; the service arrives
            // through inheritance from the window.
            var viewSession = GetViewService(button)?.TryFindSession(button.DataContext);
            if (viewSession == null)
            {
                return;
            }

            // For a window session this stores the code and closes the window, so the code reaches
            // ContinueOn callbacks instead of the DialogResult mapping.
            viewSession.Close(viewReturnCode);
        }
    }
}
