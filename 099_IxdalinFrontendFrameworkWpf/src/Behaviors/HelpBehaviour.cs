/*
 * Lets a framework element carry a help id and shows help for that id when F1 is pressed while the
 * element is loaded. Setting a non-blank id where there was none subscribes to Loaded and
 * Unloaded, and clearing it unsubscribes. On load, a key handler is added to the element's topmost
 * visual ancestor, and both the handler and that ancestor are stored in two private attached
 * properties so unload can remove exactly that handler. Help is shown through a service found as a
 * resource under a fixed key; without one, F1 goes on unhandled.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    ///     Provides a behavior to show help window.
    /// </summary>
    public static class HelpBehaviour
    {
        /// <summary>
        /// Resource key looked up from the topmost control on F1; the resource must implement
        /// IWpfHelpService or it is ignored.
        /// </summary>
        private const string HelplServiceKey = "HelpService";

        /// <summary>
        ///     Identifies the <see cref="DependencyProperty" /> for the HelpId property.
        /// </summary>
        public static readonly DependencyProperty HelpIdProperty =
            DependencyProperty.RegisterAttached("HelpId", typeof(string), typeof(HelpBehaviour), new PropertyMetadata(null, OnHelpIdChanged));

        /// <summary>
        /// Keeps the delegate instance added on load, because RemoveHandler needs that same
        /// instance to detach it.
        /// </summary>
        private static readonly DependencyProperty KeyHandlerProperty =
            DependencyProperty.RegisterAttached("KeyHandler", typeof(RoutedEventHandler), typeof(HelpBehaviour), new PropertyMetadata(null));

        /// <summary>
        /// Keeps the ancestor the handler was added to, so unload detaches from it rather than from
        /// whatever the tree holds by then.
        /// </summary>
        private static readonly DependencyProperty KeyHandlerOwnerProperty =
            DependencyProperty.RegisterAttached("KeyHandlerOwner", typeof(FrameworkElement), typeof(HelpBehaviour), new PropertyMetadata(null));

        /// <summary>
        ///     Gets help Id
        /// </summary>
        public static string GetHelpId(DependencyObject obj)
        {
            if (obj == null)
            {
                return null;
            }

            return (string) obj.GetValue(HelpIdProperty);
        }

        /// <summary>
        ///     Set a new value
        /// </summary>
        public static void SetHelpId(DependencyObject obj, string value)
        {
            obj?.SetValue(HelpIdProperty, value);
        }

        private static void OnHelpIdChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            if (source is FrameworkElement controlHavingHelp)
            {
                // Subscribes only when the id goes from blank to non-blank; changing one non-blank
                // id to another leaves the existing subscription as it is, so the events are not
                // subscribed twice.
                if (!string.IsNullOrWhiteSpace(args.NewValue as string) && string.IsNullOrWhiteSpace(args.OldValue as string))
                {
                    controlHavingHelp.Loaded += OnFrameworkElementLoaded;
                    controlHavingHelp.Unloaded += OnFrameworkElementUnloaded;
                }

                // The reverse step: a non-blank id becoming blank, null or whitespace detaches
                // both handlers.
                if (string.IsNullOrWhiteSpace(args.NewValue as string) && !string.IsNullOrWhiteSpace(args.OldValue as string))
                {
                    controlHavingHelp.Loaded -= OnFrameworkElementLoaded;
                    controlHavingHelp.Unloaded -= OnFrameworkElementUnloaded;
                }
            }
        }

        private static void OnFrameworkElementLoaded(object sender, RoutedEventArgs args)
        {
            FrameworkElement controlHavingHelp = sender as FrameworkElement;

            // The id is read once here and captured by the handler below.
            string helpId = GetHelpId(controlHavingHelp);

            FrameworkElement mainControl = GetTopMostWpfControl(sender);
            if (mainControl != null)
            {
                // The handler sits on the topmost visual ancestor and listens to the tunnelling
                // preview event, so it sees F1 before the focused element does.
                // All handlers share that ancestor, so only the element with a help id nearest to
                // the focused element shows its help.
                RoutedEventHandler handler = (s, a) =>
                {
                    if (FindHelpOwner(a.OriginalSource as DependencyObject) == controlHavingHelp)
                    {
                        OnPreviewKeyDown(s, a as KeyEventArgs, helpId);
                    }
                };
                // Keyboard.PreviewKeyDownEvent is registered with a KeyEventHandler type, so the
                // RoutedEventHandler is cast to KeyEventArgs inside.
                mainControl.AddHandler(Keyboard.PreviewKeyDownEvent, handler);
                controlHavingHelp.SetValue(KeyHandlerProperty, handler);
                controlHavingHelp.SetValue(KeyHandlerOwnerProperty, mainControl);
            }
        }

        private static void OnFrameworkElementUnloaded(object sender, RoutedEventArgs args)
        {
            FrameworkElement controlHavingHelp = sender as FrameworkElement;

            FrameworkElement mainControl = controlHavingHelp?.GetValue(KeyHandlerOwnerProperty) as FrameworkElement;
            RoutedEventHandler handler = controlHavingHelp?.GetValue(KeyHandlerProperty) as RoutedEventHandler;
            // If load found no ancestor, nothing was stored and unload does nothing.
            if (mainControl != null && handler != null)
            {
                mainControl.RemoveHandler(Keyboard.PreviewKeyDownEvent, handler);
                controlHavingHelp.ClearValue(KeyHandlerProperty);
                controlHavingHelp.ClearValue(KeyHandlerOwnerProperty);
            }
        }

        private static void OnPreviewKeyDown(object sender, KeyEventArgs args, string helpId)
        {
            if (args.Key == Key.F1)
            {
                if (sender is FrameworkElement mainControl)
                {
                    if (string.IsNullOrWhiteSpace(helpId))
                    {
                        return;
                    }

                    // TryFindResource searches upward from the topmost control into application
                    // resources and returns null when the key is absent.
                    IWpfHelpService service = mainControl.TryFindResource(HelplServiceKey) as IWpfHelpService;

                    if (service != null)
                    {
                        service.ShowHelp(helpId);
                        // Marking the event handled stops F1 from reaching the focused element and
                        // other handlers.
                        args.Handled = true;
                    }
                }
            }
        }

        private static DependencyObject FindHelpOwner(DependencyObject element)
        {
            // Starts at the element that received the key and climbs until one has a non-blank
            // help id; returns null if no ancestor has one.
            while (element != null && string.IsNullOrWhiteSpace(GetHelpId(element)))
            {
                // The visual parent, else the logical one, as a routed event travels.
                element = UiUtils.GetParent(element);
            }

            return element;
        }

        private static FrameworkElement GetTopMostWpfControl(object sender)
        {
            FrameworkElement mainControl = sender as FrameworkElement;

            FrameworkElement parent;
            // Stops at the first parent that is not a FrameworkElement; a sender with no such
            // parent is returned itself.
            while ((parent = VisualTreeHelper.GetParent(mainControl) as FrameworkElement) != null)
            {
                mainControl = parent;
            }

            return mainControl;
        }
    }
}
