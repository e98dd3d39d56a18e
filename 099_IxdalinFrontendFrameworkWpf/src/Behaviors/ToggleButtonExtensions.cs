/*
 * Declares the attached bool ShowToggleImage, which defaults to true, together with accessors that
 * throw for a null object. It has no change callback, so it does nothing by itself and only holds
 * a value for styles or bindings to read.
 */
using System;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class ToggleButtonExtensions : DependencyObject
    {
        public static readonly DependencyProperty ShowToggleImageProperty =
            DependencyProperty.RegisterAttached("ShowToggleImage", typeof(bool), typeof(ToggleButtonExtensions), 
                new PropertyMetadata(true));

        public static bool GetShowToggleImage(DependencyObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            return (bool)obj.GetValue(ShowToggleImageProperty);
        }

        public static void SetShowToggleImage(DependencyObject obj, bool value)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            obj.SetValue(ShowToggleImageProperty, value);
        }
    }
}
