using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class TabControlExtension : DependencyObject
    {
        // Using a DependencyProperty as the backing store for DisableInactiveTabs.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DisableInactiveTabsProperty =
            DependencyProperty.RegisterAttached("DisableInactiveTabs", typeof(bool), typeof(TabControlExtension), new PropertyMetadata(false, OnDisableInactiveTabsPropertyValueChanged));

        public static void SetDisableInactiveTabs(DependencyObject sender, bool value)
        {
            sender?.SetValue(DisableInactiveTabsProperty, value);
        }

        public static bool GetDisableInactiveTabs(DependencyObject sender)
        {
            return (sender?.GetValue(DisableInactiveTabsProperty) as bool?) ?? false;
        }

        public static readonly DependencyProperty PreventAvailabilityChangeProperty =
            DependencyProperty.RegisterAttached("PreventAvailabilityChange", typeof(bool), typeof(TabControlExtension), new PropertyMetadata(false));

        public static void SetPreventAvailabilityChange(DependencyObject sender, bool value)
        {
            sender?.SetValue(PreventAvailabilityChangeProperty, value);
        }

        public static bool GetPreventAvailabilityChange(DependencyObject sender)
        {
            return (sender?.GetValue(PreventAvailabilityChangeProperty) as bool?) ?? false;
        }

        private static void OnDisableInactiveTabsPropertyValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (!(sender is TabControl tabControl))
            {
                return;
            }

            // Containers exist only for generated items, so tabs without one are skipped and tabs
            // added later are not updated until the value changes again.
            foreach (var tabItem in tabControl.Items)
            {
                if (tabControl.ItemContainerGenerator.ContainerFromItem(tabItem) is TabItem item && !GetPreventAvailabilityChange(item))
                {
                    // The selected tab always stays enabled. Turning the flag off re-enables every
                    // tab except those marked PreventAvailabilityChange.
                    item.IsEnabled = item.IsSelected || !(bool)args.NewValue;
                }
            }
        }
    }
}
