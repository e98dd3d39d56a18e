using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// <see cref="PropertyHelperExtension" /> contains the attached properties used in View.
    /// </summary>
    public class PropertyHelperExtension : DependencyObject
    {
        /// <summary>
        /// Used for specifying doublemultipliers for widths, heights or any other double properties.
        /// </summary>
        public static readonly DependencyProperty DoubleMultiplierProperty =
            DependencyProperty.RegisterAttached(
                "DoubleMultiplier", typeof(double), typeof(PropertyHelperExtension));

        /// <summary>
        /// For XAML to use these attached properties, the Get and Set method names must match the
        /// registered names.
        /// </summary>
        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.RegisterAttached(
                "TextWrapping", typeof(TextWrapping), typeof(PropertyHelperExtension), new PropertyMetadata(TextWrapping.NoWrap));

        public static readonly DependencyProperty TextTrimmingProperty =
           DependencyProperty.RegisterAttached(
               "TextTrimming", typeof(TextTrimming), typeof(PropertyHelperExtension), new PropertyMetadata(TextTrimming.None));

        /// <summary>
        /// Sets the DoubleMultiplier used for specifying doublemultipliers for widths, heights or any other double properties.
        /// </summary>
        /// <param name="s">The object being updated.</param>
        /// <param name="value">The double being set.</param>
        public static void SetDoubleMultiplier(DependencyObject s, double value)
        {
            // With no metadata, DoubleMultiplier defaults to 0.0. A null target is ignored here.
            s?.SetValue(DoubleMultiplierProperty, value);
        }

        /// <summary>
        /// Gets the doublemultipliers for widths, heights or any other double properties.
        /// </summary>
        /// <param name="s">The object being queried.</param>
        /// <returns>The double being evaluated.</returns>
        public static double GetDoubleMultiplier(DependencyObject s)
        {
            // Unlike the setter, a null target throws here because null cannot be unboxed to
            // double. The same holds for the other two getters.
            return (double)s?.GetValue(DoubleMultiplierProperty);
        }

        public static void SetTextWrapping(DependencyObject s, TextWrapping value)
        {
            s?.SetValue(TextWrappingProperty, value);
        }

        public static TextWrapping GetTextWrapping(DependencyObject s)
        {
            return (TextWrapping)s?.GetValue(TextWrappingProperty);
        }

        public static void SetTextTrimming(DependencyObject s, TextTrimming value)
        {
            s?.SetValue(TextTrimmingProperty, value);
        }

        public static TextTrimming GetTextTrimming(DependencyObject s)
        {
            return (TextTrimming)s?.GetValue(TextTrimmingProperty);
        }
    }
}
