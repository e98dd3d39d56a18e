/*
 * Mirrors a ScrollViewer's vertical offset and viewport height into two-way attached properties. A
 * bound VerticalOffset that differs from the viewer's offset scrolls the viewer. A value equal to
 * the current offset attaches the ScrollChanged and DataContextChanged handlers, which report the
 * offset and height back. The default NaN does nothing, so reporting starts only after a value
 * matching the viewer's offset arrives, such as 0 on a viewer still at the top.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class ScrollViewerOffsetBehavior
    {
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.RegisterAttached("VerticalOffset", typeof(double), typeof(ScrollViewerOffsetBehavior),
                new FrameworkPropertyMetadata(double.NaN, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnVerticalOffsetPropertyChanged));

        public static readonly DependencyProperty ViewportHeightProperty =
            DependencyProperty.RegisterAttached("ViewportHeight", typeof(double), typeof(ScrollViewerOffsetBehavior),
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static double GetVerticalOffset(DependencyObject depObj)
        {
            return (double)(depObj?.GetValue(VerticalOffsetProperty) ?? 0.0);
        }

        public static void SetVerticalOffset(DependencyObject depObj, double value)
        {
            depObj?.SetValue(VerticalOffsetProperty, value);
        }

        public static double GetViewportHeight(DependencyObject depObj)
        {
            return (double)(depObj?.GetValue(ViewportHeightProperty) ?? 0.0);
        }

        public static void SetViewportHeight(DependencyObject depObj, double value)
        {
            depObj?.SetValue(ViewportHeightProperty, value);
        }

        private static void OnVerticalOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            double newValue = (double)e.NewValue;

            if (d is ScrollViewer scrollViewer && !double.IsNaN(newValue))
            {
                // Each report from the scroll handlers arrives here with an equal value and takes
                // the else branch. Removing before adding keeps one handler of each kind.
                if (scrollViewer.VerticalOffset != newValue)
                {
                    scrollViewer.ScrollToVerticalOffset(newValue);
                }
                else
                {
                    scrollViewer.ScrollChanged -= OnScrollViewerScrollChanged;
                    scrollViewer.DataContextChanged -= OnScrollViewerDataContextChanged;
                    scrollViewer.ScrollChanged += OnScrollViewerScrollChanged;
                    scrollViewer.DataContextChanged += OnScrollViewerDataContextChanged;
                }
            }
        }

        private static void OnScrollViewerDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ScrollViewer scrollViewer)
            {
                // Background priority runs after pending layout, so the values read belong to the
                // new content.
                scrollViewer.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    SetVerticalOffset((ScrollViewer)sender, scrollViewer.VerticalOffset);
                    SetViewportHeight((ScrollViewer)sender, scrollViewer.ViewportHeight);
                }));
            }
        }

        private static void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // ViewportHeight has no change callback, so writing it only carries the value out to
            // its binding.
            SetVerticalOffset((ScrollViewer)sender, e.VerticalOffset);
            SetViewportHeight((ScrollViewer)sender, e.ViewportHeight);
        }
    }
}
