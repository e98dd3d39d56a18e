/*
 * Runs a command with the slider's new Value whenever the value changes. During a thumb drag it
 * waits instead and runs the command once when the drag completes. The dragging flag is a single
 * static field shared by every slider that uses the behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public static class SliderExtension
    {
        private static bool isDragging = false;

        public static readonly DependencyProperty ValueChangedCommandProperty = DependencyProperty.RegisterAttached
        (
            "ValueChangedCommand"
            , typeof(ICommand)
            , typeof(SliderExtension)
            , new PropertyMetadata(null, OnValueChangedCommandChanged)
        );

        public static void SetValueChangedCommand(DependencyObject element, ICommand value)
        {
            element?.SetValue(ValueChangedCommandProperty, value);
        }

        public static ICommand GetValueChangedCommand(DependencyObject element)
        {
            return (ICommand)element?.GetValue(ValueChangedCommandProperty);
        }

        private static void OnValueChangedCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Handlers are removed before being added on each assignment of a command, so each
            // slider holds at most one of each.
            if (d is Slider slider && e.NewValue is ICommand)
            {
                // RemoveHandler matches these new delegates to the earlier ones because they wrap
                // the same static methods.
                slider.RemoveHandler(Thumb.DragStartedEvent, new RoutedEventHandler(OnDragStarted));
                slider.RemoveHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(OnDragCompleted));
                slider.RemoveHandler(RangeBase.ValueChangedEvent, new RoutedEventHandler(OnValueChanged));
                slider.AddHandler(Thumb.DragStartedEvent, new RoutedEventHandler(OnDragStarted));
                slider.AddHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(OnDragCompleted));
                slider.AddHandler(RangeBase.ValueChangedEvent, new RoutedEventHandler(OnValueChanged));
            }
        }

        private static void OnDragStarted(object sender, RoutedEventArgs e)
        {
            isDragging = true;
        }

        private static void OnDragCompleted(object sender, RoutedEventArgs e)
        {
            isDragging = false;
            // Clearing the flag first lets this call through. Dragging from 10 to 40 executes the
            // command once, with 40.
            OnValueChanged(sender, e);
        }

        private static void OnValueChanged(object sender, RoutedEventArgs e)
        {
            if (isDragging == true)
            {
                return;
            }

            if (sender is Slider slider)
            {
                // Setting the command to null leaves the handlers attached, and the
                // null-conditional call then skips execution.
                GetValueChangedCommand(slider)?.Execute(slider.Value);
            }
        }
    }
}
