using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Attached property that closes a Popup when any ScrollViewer among its visual ancestors
    /// scrolls.
    /// </summary>
    public class PopupBehavior: DependencyObject
    {
        public static readonly DependencyProperty CloseOnScrollingProperty =
            DependencyProperty.RegisterAttached("CloseOnScrolling", typeof(bool), typeof(PopupBehavior),
                new PropertyMetadata(false, OnCloseOnScrollingPropertyChangedCallback));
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
                // A non-bool or false value leads to the unsubscribe branch.
                var subscribeClosingOnScrolling = e.NewValue is bool closeOnScrollingNewValue && closeOnScrollingNewValue;

                // Only scroll events raised by the ScrollViewer itself close the popup; events
                // bubbling from nested viewers are ignored.
                ScrollChangedEventHandler scrollingHandler =
                    delegate (object s, ScrollChangedEventArgs args)
                    {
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

                // The handlers are new delegate instances on every callback, so the removals below
                // never match the ones added earlier and do not detach them.
                if (subscribeClosingOnScrolling)
                {
                    popup.Opened += openHandler;
                    popup.Closed += closeHandler;
                }
                else
                {
                    popup.Opened -= openHandler;
                    popup.Closed -= closeHandler;
                }
            }
        }

        /// <summary>
        /// Walks the visual ancestors from the popup upward and subscribes to or unsubscribes from
        /// every ScrollViewer found, not only the nearest one.
        /// </summary>
        private static void ManageScrollingSubscription(DependencyObject popup, ScrollChangedEventHandler scrollingHandler, bool subscribe)
        {
            DependencyObject subscribingObject = popup;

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
