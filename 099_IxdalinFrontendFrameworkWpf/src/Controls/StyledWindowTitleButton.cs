/*
 * Adds an active flag and separate hover and pressed background and foreground brushes to a Button
 * as dependency properties. The class itself only stores these values and applies none of them, so
 * any visual effect comes from a style or template bound to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Extends button with InActive and other stylings.
    /// </summary>
    public class StyledWindowTitleButton : Button
    {
        /// <summary>
        /// Registered without metadata, so the default is false and a change does not by itself
        /// cause a re-measure or re-render.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(StyledWindowTitleButton));

        /// <summary>
        /// Only a CLR wrapper: bindings, styles and triggers set the value through IsActiveProperty
        /// directly, so logic added to this setter would be bypassed by them.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return (bool) GetValue(IsActiveProperty);
            }
            set
            {
                SetValue(IsActiveProperty, value);
            }
        }

        /// <summary>
        /// Defaults to null, as do the other three brushes, so a template bound to an unset brush
        /// paints nothing with it.
        /// </summary>
        public static readonly DependencyProperty BackgroundHoverProperty = DependencyProperty.Register(
            nameof(BackgroundHover), typeof(Brush), typeof(StyledWindowTitleButton));

        public Brush BackgroundHover
        {
            get
            {
                return (Brush)GetValue(BackgroundHoverProperty);
            }
            set
            {
                SetValue(BackgroundHoverProperty, value);
            }
        }
        public static readonly DependencyProperty ForegroundHoverProperty = DependencyProperty.Register(
            nameof(ForegroundHover), typeof(Brush), typeof(StyledWindowTitleButton));

        public Brush ForegroundHover
        {
            get
            {
                return (Brush)GetValue(ForegroundHoverProperty);
            }
            set
            {
                SetValue(ForegroundHoverProperty, value);
            }
        }
        public static readonly DependencyProperty BackgroundPressedProperty = DependencyProperty.Register(
            nameof(BackgroundPressed), typeof(Brush), typeof(StyledWindowTitleButton));

        public Brush BackgroundPressed
        {
            get
            {
                return (Brush)GetValue(BackgroundPressedProperty);
            }
            set
            {
                SetValue(BackgroundPressedProperty, value);
            }
        }
        public static readonly DependencyProperty ForegroundPressedProperty = DependencyProperty.Register(
            nameof(ForegroundPressed), typeof(Brush), typeof(StyledWindowTitleButton));

        public Brush ForegroundPressed
        {
            get
            {
                return (Brush)GetValue(ForegroundPressedProperty);
            }
            set
            {
                SetValue(ForegroundPressedProperty, value);
            }
        }
    }
}
