/*
 * Applies a theme background brush to panels, windows and borders chosen by an attached
 * BackgroundColor value. Setting MainBackgroundColorScheme on an element copies the value into the
 * inheritable BackgroundColorScheme, so that value flows to descendants. The change callback of
 * BackgroundColorScheme then hooks Loaded and applies the brush now and on every load. The brush
 * is chosen from MainBackgroundColorScheme, which does not inherit, so only the element that set
 * it gets painted. A separate inheritable ColorScheme value, defaulting to PlainScheme, is only
 * stored and read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// None means no brush is applied, and switching to it removes the Loaded hook.
    /// </summary>
    public enum BackgroundColor
    {
        None,
        PrimaryBackground,
        SecondaryBackground,
        ContrastBackground,
        FloatingBackground
    }

    /// <summary>
    /// The Get and Set accessors throw ArgumentNullException for a null object instead of ignoring
    /// it.
    /// </summary>
    public static class ColorSchemeBehavior
    {
        public static readonly DependencyProperty MainBackgroundColorSchemeProperty =
            DependencyProperty.RegisterAttached("MainBackgroundColorScheme", typeof(BackgroundColor), typeof(ColorSchemeBehavior),
                new FrameworkPropertyMetadata(BackgroundColor.None, FrameworkPropertyMetadataOptions.None, OnMainBackgroundColorSchemeChanged));

        public static readonly DependencyProperty BackgroundColorSchemeProperty =
            DependencyProperty.RegisterAttached("BackgroundColorScheme", typeof(BackgroundColor), typeof(ColorSchemeBehavior),
                new FrameworkPropertyMetadata(BackgroundColor.None, FrameworkPropertyMetadataOptions.Inherits, OnBackgroundColorSchemeChanged));

        public static readonly DependencyProperty ColorSchemeProperty =
            DependencyProperty.RegisterAttached("ColorScheme", typeof(ColorSchemeValue), typeof(ColorSchemeBehavior),
                new FrameworkPropertyMetadata(ColorSchemeValue.PlainScheme, FrameworkPropertyMetadataOptions.Inherits));

        public static BackgroundColor GetMainBackgroundColorScheme(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            return (BackgroundColor)obj.GetValue(MainBackgroundColorSchemeProperty);
        }

        public static void SetMainBackgroundColorScheme(DependencyObject obj, BackgroundColor value)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            obj.SetValue(MainBackgroundColorSchemeProperty, value);
        }

        private static void OnMainBackgroundColorSchemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Forwards the value so that it is written into the inherited property on the same
            // element.
            SetBackgroundColorScheme(d, (BackgroundColor)e.NewValue);
        }

        public static BackgroundColor GetBackgroundColorScheme(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            return (BackgroundColor)obj.GetValue(BackgroundColorSchemeProperty);
        }

        public static void SetBackgroundColorScheme(DependencyObject obj, BackgroundColor value)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            obj.SetValue(BackgroundColorSchemeProperty, value);
        }

        private static void OnBackgroundColorSchemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = d as FrameworkElement;
            if (frameworkElement != null)
            {
                var oldValue = (BackgroundColor)e.OldValue;
                var newValue = (BackgroundColor)e.NewValue;
                // The hook is added only when leaving None and removed only when entering None. A
                // change from PrimaryBackground to SecondaryBackground keeps the single existing
                // subscription.
                if (oldValue == BackgroundColor.None)
                {
                    frameworkElement.Loaded += OnFrameworkElementLoaded;
                }
                else if (newValue == BackgroundColor.None)
                {
                    frameworkElement.Loaded -= OnFrameworkElementLoaded;
                }

                // Applies at once and again on each Loaded, so the lookup can also see resources
                // from the tree the element has since joined.
                ChangeMainBackgroundColor(d);
            }
        }

        private static void OnFrameworkElementLoaded(object sender, RoutedEventArgs e)
        {
            ChangeMainBackgroundColor(sender);
        }

        private static void ChangeMainBackgroundColor(object sender)
        {
            // Any other element type, such as a Control, is left untouched.
            if (sender is Panel || sender is Window || sender is Border)
            {
                // Maps the non-inherited main value to a resource key. None, or a descendant that
                // only inherited the scheme, yields null.
                Brush BackgroundBrush(FrameworkElement localframeworkElement)
                {
                    switch (GetMainBackgroundColorScheme(localframeworkElement))
                    {
                        case BackgroundColor.PrimaryBackground:
                            return (Brush)localframeworkElement.TryFindResource(@"PrimaryBackgroundBrush");
                        case BackgroundColor.SecondaryBackground:
                            return (Brush)localframeworkElement.TryFindResource(@"SecondaryBackgroundBrush");
                        case BackgroundColor.ContrastBackground:
                            return (Brush)localframeworkElement.TryFindResource(@"ContrastBackgroundBrush");
                        case BackgroundColor.FloatingBackground:
                            return (Brush)localframeworkElement.TryFindResource(@"FloatingBackgroundBrush");
                        default:
                            return null;
                    }
                }

                // A null brush, whether from None or a missing resource, leaves the current
                // Background as it is.
                if (BackgroundBrush((FrameworkElement)sender) is Brush brush)
                {
                    if (sender is Panel panel)
                    {
                        panel.Background = brush;
                        return;
                    }

                    if (sender is Window window)
                    {
                        window.Background = brush;
                        return;
                    }

                    if (sender is Border border)
                    {
                        border.Background = brush;
                        return;
                    }
                }
            }
        }

        public static ColorSchemeValue GetColorScheme(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            return (ColorSchemeValue)obj.GetValue(ColorSchemeProperty);
        }

        public static void SetColorScheme(DependencyObject obj, ColorSchemeValue value)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            obj.SetValue(ColorSchemeProperty, value);
        }
    }
}
