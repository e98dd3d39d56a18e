/*
 * Routes key presses on an element to a shortcut service attached in XAML. Setting a non-null
 * service subscribes a KeyDown handler. The handler turns the key and the current modifiers into
 * text such as Ctrl+S and passes it to the service read back from the element.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    internal class ShortcutObserverExtensions : DependencyObject
    {
        public static readonly DependencyProperty ShortcutServiceProperty = DependencyProperty.RegisterAttached("ShortcutService", typeof(IShortcutService), typeof(ShortcutObserverExtensions),
       new PropertyMetadata(null, OnShortcutServiceChanged));

        public static IShortcutService GetShortcutService(DependencyObject s)
        {
            return (IShortcutService)s?.GetValue(ShortcutServiceProperty);
        }

        public static void SetShortcutService(DependencyObject s, IShortcutService value)
        {
            s?.SetValue(ShortcutServiceProperty, value);
        }

        private static void OnShortcutServiceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (FrameworkElement)d;
            // The handler is subscribed only when the new value is non-null.
            if ((IShortcutService)e.NewValue != null)
            {
                element.KeyDown += TargetElement_KeyDown;
            }
        }

        private static void TargetElement_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys typed into a TextBox stay with the TextBox and never reach the service.
            if (e.OriginalSource is TextBox)
            {
                e.Handled = false;
                return;
            }

            var element = (DependencyObject)sender;
            // Modifiers come from the live keyboard state at the time of the event, not from the
            // event arguments.
            var modifierKeys = Keyboard.Modifiers;

            var keyValue = ShortcutToString(e.Key, modifierKeys);

            GetShortcutService(element).ProcessShortcut(keyValue);
        }

        /// <summary>
        /// Modifiers are written in the fixed order Ctrl, Alt, Shift, followed by the Key enum
        /// name. Example: holding Shift and Control with S gives Ctrl+Shift+S. Alt with F4 gives
        /// Alt+F4, and the top-row digit 1 gives D1.
        /// </summary>
        private static string ShortcutToString(Key key, ModifierKeys modifierKeys)
        {
            var sb = new StringBuilder();

            if((modifierKeys & ModifierKeys.Control) == ModifierKeys.Control)
            {
                sb.Append("Ctrl+");
            }

            if ((modifierKeys & ModifierKeys.Alt) == ModifierKeys.Alt)
            {
                sb.Append("Alt+");
            }

            if ((modifierKeys & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                sb.Append("Shift+");
            }

            sb.Append(key.ToString());

            return sb.ToString();
        }
    }
}
