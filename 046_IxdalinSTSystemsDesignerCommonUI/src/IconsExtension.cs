using System.Windows;
using System.Windows.Media;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Attached brushes for icons. Both use Inherits, so a value set on a container reaches every
    /// descendant that does not set its own.
    /// </summary>
    public class IconsExtension : DependencyObject
    {
        /// <summary>
        /// color attached property
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty
           .RegisterAttached("Color", typeof(Brush), typeof(IconsExtension),
               new FrameworkPropertyMetadata(
               Brushes.Transparent,
               FrameworkPropertyMetadataOptions.Inherits) );

        /// <summary>
        /// background attached property
        /// </summary>
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty
            .RegisterAttached("Background", typeof(Brush), typeof(IconsExtension),
               new FrameworkPropertyMetadata(
                   Brushes.Transparent,
                   FrameworkPropertyMetadataOptions.Inherits) );

        /// <summary>
        /// set color
        /// </summary>
        /// <param name="s">panel</param>
        /// <param name="value">value</param>
        public static void SetColor(DependencyObject s, Brush value)
        {
            // A null target is ignored rather than throwing.
            s?.SetValue(ColorProperty, value);
        }

        /// <summary>
        /// get color
        /// </summary>
        /// <param name="s">panel</param>
        /// <returns>color</returns>
        public static Brush GetColor(DependencyObject s)
        {
            // A null target returns null. An element with nothing set or inherited returns
            // Transparent.
            return (Brush)s?.GetValue(ColorProperty);
        }

        /// <summary>
        /// set background
        /// </summary>
        /// <param name="s">panel</param>
        /// <param name="value">value</param>
        public static void SetBackground(DependencyObject s, Brush value)
        {
            s?.SetValue(BackgroundProperty, value);
        }

        /// <summary>
        /// get background
        /// </summary>
        /// <param name="s">panel</param>
        /// <returns>background</returns>
        public static Brush GetBackground(DependencyObject s)
        {
            return (Brush)s?.GetValue(BackgroundProperty);
        }
    }
}
