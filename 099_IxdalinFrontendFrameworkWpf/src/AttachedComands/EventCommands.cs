/*
 * Attaches an ICommand to any UIElement and executes it with a null parameter whenever that
 * element loses focus. Setting the attached property wires one static LostFocus handler. The
 * handler reads the command back from the sender when the event fires, so replacing the command
 * takes effect without rewiring.
 */
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.AttachedComands
{
  public class EventCommands : DependencyObject
  {
    public static readonly DependencyProperty LostFocusCommandProperty = DependencyProperty.RegisterAttached
    (
      "LostFocusCommand",
      typeof(ICommand),
      typeof(EventCommands),
      new PropertyMetadata(OnLostFocusCommandChanged)
    );

    public static ICommand GetLostFocusCommand(DependencyObject obj)
    {
      return (ICommand)obj?.GetValue(LostFocusCommandProperty);
    }

    public static void SetLostFocusCommand(DependencyObject obj, ICommand value)
    {
      obj?.SetValue(LostFocusCommandProperty, value);
    }

    private static void OnLostFocusCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is UIElement element)
      {
        if (e.OldValue != null)
        {
          // Removing before adding keeps the handler attached at most once when one non-null
          // command replaces another.
          element.LostFocus -= ElementOnLostFocus;
        }

        if (e.NewValue != null)
        {
          element.LostFocus += ElementOnLostFocus;
        }
      }
    }

    private static void ElementOnLostFocus(object sender, RoutedEventArgs e)
    {
      GetLostFocusCommand(sender as UIElement)?.Execute(null);
    }
  }
}
