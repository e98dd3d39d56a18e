/*
 * Registers an attached property, SelectItemHint, that can hold any object on any dependency
 * object, mostly a combo box. The static getter and setter read and write that value.
 */
using System.Windows;

namespace Ixdalin.OnvifCameraEventDriverTool.Behaviors
{
    public class ComboBoxExtensions : DependencyObject
    {
        public static readonly DependencyProperty SelectItemHintProperty =
            DependencyProperty.RegisterAttached("SelectItemHint", typeof(object), typeof(ComboBoxExtensions));
        public static object GetSelectItemHint(DependencyObject s)
        {
            // A null target gives null instead of throwing, and the setter below ignores a null
            // target.
            return s?.GetValue(SelectItemHintProperty);
        }
        public static void SetSelectItemHint(DependencyObject s, object value)
        {
            s?.SetValue(SelectItemHintProperty, value);
        }
    }
}
