/*
 * Chooses a readable foreground for a background: of two candidate colors, the darker goes on
 * bright backgrounds and the lighter on dark ones. Any change to BackgroundColor, Color1 or Color2
 * recomputes the result into two read-only attached properties, a Color and a frozen brush.
 * AutoSetForeground binds an element's Foreground to that brush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
  public static class ReadableColorSelector
  {
    #region Colors

    public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.RegisterAttached(
      "BackgroundColor", typeof(Color), typeof(ReadableColorSelector), new PropertyMetadata(default(Color), OnColorValueChanged));

    public static readonly DependencyProperty Color1Property = DependencyProperty.RegisterAttached(
      "Color1", typeof(Color), typeof(ReadableColorSelector), new FrameworkPropertyMetadata(Colors.White, FrameworkPropertyMetadataOptions.Inherits, OnColorValueChanged));

    public static readonly DependencyProperty Color2Property = DependencyProperty.RegisterAttached(
      "Color2", typeof(Color), typeof(ReadableColorSelector), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.Inherits, OnColorValueChanged));

    /// <summary>
    /// The key stays private so only the change callback can write the result; the public property
    /// taken from it allows reading and binding.
    /// </summary>
    private static readonly DependencyPropertyKey ForegroundColorPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
        "ForegroundColor", typeof(Color), typeof(ReadableColorSelector), new FrameworkPropertyMetadata(default(Color), FrameworkPropertyMetadataOptions.Inherits));

    public static readonly DependencyProperty ForegroundColorProperty = ForegroundColorPropertyKey.DependencyProperty;

    private static readonly DependencyPropertyKey ForegroundBrushPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
        "ForegroundBrush", typeof(Brush), typeof(ReadableColorSelector), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

    public static readonly DependencyProperty ForegroundBrushProperty = ForegroundBrushPropertyKey.DependencyProperty;

    public static void SetBackgroundColor(DependencyObject element, Color value)
    {
      element?.SetValue(BackgroundColorProperty, value);
    }

    public static Color GetBackgroundColor(DependencyObject element)
    {
      // A null element yields a Color with all channels zero.
      return (Color)(element?.GetValue(BackgroundColorProperty) ?? new Color());
    }

    public static void SetColor1(DependencyObject element, Color value)
    {
      element?.SetValue(Color1Property, value);
    }

    public static Color GetColor1(DependencyObject element)
    {
      return (Color)(element?.GetValue(Color1Property) ?? new Color());
    }

    public static void SetColor2(DependencyObject element, Color value)
    {
      element?.SetValue(Color2Property, value);
    }

    public static Color GetColor2(DependencyObject element)
    {
      return (Color)(element?.GetValue(Color2Property) ?? new Color());
    }

    private static void SetForegroundColor(DependencyObject element, Color value)
    {
      element?.SetValue(ForegroundColorPropertyKey, value);
    }

    public static Color GetForegroundColor(DependencyObject element)
    {
      return (Color)(element?.GetValue(ForegroundColorProperty) ?? new Color());
    }

    private static void SetForegroundBrush(DependencyObject element, Brush value)
    {
      element?.SetValue(ForegroundBrushPropertyKey, value);
    }

    public static Brush GetForegroundBrush(DependencyObject element)
    {
      return (Brush)element?.GetValue(ForegroundBrushProperty);
    }

    /// <summary>
    /// Runs on a change to any of the three inputs and reads all three current values, so the order
    /// in which they are set does not matter. With BackgroundColor unset, its brightness is 0 and
    /// the lighter color wins.
    /// </summary>
    private static void OnColorValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var color1 = GetColor1(d);
      var color2 = GetColor2(d);
      // Swapping makes color1 the darker one; equal brightness keeps the given order.
      if (GetBrightness(color1) > GetBrightness(color2))
      {
        var tmp = color1;
        color1 = color2;
        color2 = tmp;
      }

      var backgroundColor = GetBackgroundColor(d);

      // Above 500 the background counts as bright and gets the darker color. For example, gray
      // 200,200,200 scores 200 + 400 + 100 = 700 and takes color1, while 128,128,128 scores 448
      // and takes color2.
      var foregroundColor = GetBrightness(backgroundColor) > 500 ? color1 : color2;
      SetForegroundColor(d, foregroundColor);

      var foregroundBrush = new SolidColorBrush(foregroundColor);
      // A frozen brush is immutable, so one instance can be shared through inheritance and across
      // threads.
      foregroundBrush.Freeze();

      SetForegroundBrush(d, foregroundBrush);
    }

    private static int GetBrightness(Color color)
    {
      // Green counts double and blue half, with integer division on blue alone; white scores 255 +
      // 510 + 127 = 892, the maximum.
      return (int)color.R + 2 * color.G + color.B / 2;
    }

    #endregion Colors

    #region AutoSetForeground

    public static readonly DependencyProperty AutoSetForegroundProperty = DependencyProperty.RegisterAttached(
        "AutoSetForeground", typeof(bool), typeof(ReadableColorSelector), new PropertyMetadata(false, OnAutoSetForegroundChanged));

    public static void SetAutoSetForeground(DependencyObject element, bool value)
    {
      element?.SetValue(AutoSetForegroundProperty, value);
    }

    public static bool GetAutoSetForeground(DependencyObject element)
    {
      return (bool)(element?.GetValue(AutoSetForegroundProperty) ?? false);
    }

    private static void OnAutoSetForegroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if ((bool)e.NewValue)
      {
        // The source is the element itself, so its Foreground follows whatever ForegroundBrush it
        // holds, computed locally or inherited.
        var binding = new System.Windows.Data.Binding
        {
          Source = d,
          Path = new PropertyPath(ForegroundBrushProperty)
        };
        BindingOperations.SetBinding(d, TextBlock.ForegroundProperty, binding);
      }
      else
      {
        // Only the binding is removed, so the element falls back to its other Foreground sources.
        BindingOperations.ClearBinding(d, TextBlock.ForegroundProperty);
      }
    }

    #endregion AutoSetForeground
  }
}
