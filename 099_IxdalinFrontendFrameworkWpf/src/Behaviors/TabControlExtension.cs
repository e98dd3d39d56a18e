/*
 * Attached properties that make only the selected tab of a TabControl enabled. Turning
 * DisableInactiveTabs on or off subscribes or unsubscribes SelectionChanged and recomputes
 * IsEnabled for each generated TabItem. A tab marked PreventAvailabilityChange keeps whatever
 * IsEnabled value it has.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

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

            // Removing the handler before adding it again leaves at most one subscription,
            // whatever the earlier value was.
            tabControl.SelectionChanged -= OnTabControlSelectionChanged;
            if ((bool)args.NewValue)
            {
                tabControl.SelectionChanged += OnTabControlSelectionChanged;
            }

            UpdateTabs(tabControl);
        }

        private static void OnTabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from lists or combo boxes inside the tab content, so
            // only events raised by this TabControl itself are handled.
            if (sender is TabControl tabControl && ReferenceEquals(e.OriginalSource, tabControl))
            {
                UpdateTabs(tabControl);
            }
        }

        private static void UpdateTabs(TabControl tabControl)
        {
            // Before the containers exist there are no TabItems to update. A one-shot handler
            // waits for the generator, detaches itself and runs the update again.
            if (tabControl.ItemContainerGenerator.Status != GeneratorStatus.ContainersGenerated)
            {
                EventHandler handler = null;
                handler = (s, e) =>
                {
                    if (tabControl.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                    {
                        tabControl.ItemContainerGenerator.StatusChanged -= handler;
                        UpdateTabs(tabControl);
                    }
                };
                tabControl.ItemContainerGenerator.StatusChanged += handler;
                return;
            }

            var disable = GetDisableInactiveTabs(tabControl);

            // Containers exist only for generated items, so tabs without one are skipped and tabs
            // added later are not updated until the value or the selection changes again.
            foreach (var tabItem in tabControl.Items)
            {
                if (tabControl.ItemContainerGenerator.ContainerFromItem(tabItem) is TabItem item && !GetPreventAvailabilityChange(item))
                {
                    // With disabling on, only the selected tab stays enabled; with it off, every
                    // tab is enabled again.
                    item.IsEnabled = item.IsSelected || !disable;
                }
            }
        }
    }
}
