/*
 * Defines attached properties for buttons: an icon style and X/Y icon offsets, which are only
 * stored for styles or templates to read, plus UpdateCommandOnVisible. When UpdateCommandOnVisible
 * becomes Visible, its change callback makes the button's delegate command re-query whether it can
 * run. The static accessors read and write these registered properties on any DependencyObject.
 */
using System;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class ButtonExtensions : DependencyObject
    {
        public static readonly DependencyProperty IconStyleProperty = DependencyProperty.RegisterAttached("IconStyle", typeof(Style), typeof(ButtonExtensions), new PropertyMetadata(null));

        public static Style GetIconStyle(DependencyObject obj)
        {
            // Unlike the other getters, a null target returns null here instead of throwing.
            return (Style)obj?.GetValue(IconStyleProperty);
        }

        public static void SetIconStyle(DependencyObject obj, Style value)
        {
            obj?.SetValue(IconStyleProperty, value);
        }

        /// <summary>
        /// Defaults to 0.0, so an icon is not shifted unless a value is set; the Y offset below
        /// follows the same rule.
        /// </summary>
        public static readonly DependencyProperty TranslateIconXProperty = DependencyProperty.RegisterAttached("TranslateIconX", typeof(Double), typeof(ButtonExtensions), new PropertyMetadata(0.0));

        public static Double GetTranslateIconX(DependencyObject obj)
        {
            return (Double)(obj ?? throw new ArgumentNullException(nameof(obj))).GetValue(TranslateIconXProperty);
        }

        public static void SetTranslateIconX(DependencyObject obj, Double value)
        {
            // Setters do nothing on a null target, while the Double and Visibility getters throw
            // ArgumentNullException.
            obj?.SetValue(TranslateIconXProperty, value);
        }

        public static readonly DependencyProperty TranslateIconYProperty = DependencyProperty.RegisterAttached("TranslateIconY", typeof(Double), typeof(ButtonExtensions), new PropertyMetadata(0.0));

        public static Double GetTranslateIconY(DependencyObject obj)
        {
            return (Double)(obj ?? throw new ArgumentNullException(nameof(obj))).GetValue(TranslateIconYProperty);
        }

        public static void SetTranslateIconY(DependencyObject obj, Double value)
        {
            obj?.SetValue(TranslateIconYProperty, value);
        }

        /// <summary>
        /// The default is Collapsed, so the first assignment of Visible counts as a change and
        /// fires the callback; assigning Visible again while it is already Visible does not.
        /// </summary>
        public static readonly DependencyProperty UpdateCommandOnVisibleProperty =
            DependencyProperty.RegisterAttached("UpdateCommandOnVisible", typeof(Visibility), typeof(ButtonExtensions), new PropertyMetadata(Visibility.Collapsed, ButtonVisibilityChanged));

        private static void ButtonVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is System.Windows.Controls.Button button)
            {
                var delegateCommand = button.Command as IDelegateCommand;
                if (delegateCommand != null)
                {
                    // Only a change to Visible raises CanExecuteChanged; a target that is not a
                    // Button, or a button whose Command is not an IDelegateCommand, is left alone.
                    if ((e.NewValue is Visibility visibility) && (visibility == Visibility.Visible))
                    {
                        delegateCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        public static Visibility GetUpdateCommandOnVisible(DependencyObject s)
        {
            return (Visibility)(s ?? throw new ArgumentNullException(nameof(s))).GetValue(UpdateCommandOnVisibleProperty);
        }

        public static void SetUpdateCommandOnVisible(DependencyObject s, Visibility value)
        {
            s?.SetValue(UpdateCommandOnVisibleProperty, value);
        }
    }
}
