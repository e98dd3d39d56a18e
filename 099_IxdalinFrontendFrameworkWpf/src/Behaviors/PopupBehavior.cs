/*
 * Lets a Popup close itself when a ScrollViewer around it scrolls. Turning CloseOnScrolling on
 * attaches Opened and Closed handlers and stores them, together with the scroll handler, in a
 * private attached tuple. Opening the popup subscribes the scroll handler to every ScrollViewer
 * among the popup's visual ancestors, and closing it unsubscribes the handler. Turning the option
 * off detaches all three handlers using the stored instances.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class PopupBehavior: DependencyObject
    {
        public static readonly DependencyProperty CloseOnScrollingProperty =
            DependencyProperty.RegisterAttached("CloseOnScrolling", typeof(bool), typeof(PopupBehavior),
                new PropertyMetadata(false, OnCloseOnScrollingPropertyChangedCallback));
        /// <summary>
        /// Item1 is the Opened handler, Item2 the Closed handler and Item3 the scroll handler.
        /// </summary>
        private static readonly DependencyProperty CloseOnScrollingHandlersProperty =
            DependencyProperty.RegisterAttached("CloseOnScrollingHandlers", typeof(Tuple<EventHandler, EventHandler, ScrollChangedEventHandler>), typeof(PopupBehavior),
                new PropertyMetadata(null));
        public static bool GetCloseOnScrolling(DependencyObject obj)
        {
            ArgumentGuard.VerifyNullObject(obj, nameof(obj));

            return (bool)obj.GetValue(CloseOnScrollingProperty);
        }

        public static void SetCloseOnScrolling(DependencyObject obj, object value)
        {
            ArgumentGuard.VerifyNullObject(obj, nameof(obj));

            obj.SetValue(CloseOnScrollingProperty, value);
        }

        private static void OnCloseOnScrollingPropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is Popup popup)
            {
                var subscribeClosingOnScrolling = e.NewValue is bool closeOnScrollingNewValue && closeOnScrollingNewValue;

                ScrollChangedEventHandler scrollingHandler =
                    delegate (object s, ScrollChangedEventArgs args)
                    {
                        // ScrollChanged bubbles, so a subscribed viewer also sees scrolls of
                        // viewers inside it. Only the subscribed viewer's own scrolling closes the
                        // popup.
                        if (s == args.Source)
                        {
                            popup.IsOpen = false;
                        }
                    };
                EventHandler openHandler =
                    delegate (object s, EventArgs args)
                    {
                        ManageScrollingSubscription(popup, scrollingHandler, true);
                    };
                EventHandler closeHandler = delegate (object s, EventArgs args)
                {
                    ManageScrollingSubscription(popup, scrollingHandler, false);
                };

                // The handlers added are stored on the popup, so the removals below detach the
                // same instances that were added earlier.
                if (subscribeClosingOnScrolling)
                {
                    popup.Opened += openHandler;
                    popup.Closed += closeHandler;
                    popup.SetValue(CloseOnScrollingHandlersProperty, Tuple.Create(openHandler, closeHandler, scrollingHandler));
                }
                else
                {
                    var handlers = popup.GetValue(CloseOnScrollingHandlersProperty) as Tuple<EventHandler, EventHandler, ScrollChangedEventHandler>;
                    if (handlers != null)
                    {
                        popup.Opened -= handlers.Item1;
                        popup.Closed -= handlers.Item2;
                        // Also unsubscribes from the ancestors, which covers a popup that is still
                        // open when the option is turned off.
                        ManageScrollingSubscription(popup, handlers.Item3, false);
                        popup.ClearValue(CloseOnScrollingHandlersProperty);
                    }
                }
            }
        }

        private static void ManageScrollingSubscription(DependencyObject popup, ScrollChangedEventHandler scrollingHandler, bool subscribe)
        {
            DependencyObject subscribingObject = popup;

            // Walks from the popup up to the root, so each nested ScrollViewer gets the handler.
            // Unsubscribing walks the tree as it is at that moment.
            while (subscribingObject != null)
            {
                if (subscribingObject is ScrollViewer scrollViewer)
                {
                    if (subscribe)
                    {
                        scrollViewer.ScrollChanged += scrollingHandler;
                    }
                    else
                    {
                        scrollViewer.ScrollChanged -= scrollingHandler;
                    }
                }

                subscribingObject = VisualTreeHelper.GetParent(subscribingObject);
            }
        }
    }
}
