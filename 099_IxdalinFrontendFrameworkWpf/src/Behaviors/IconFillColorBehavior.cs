/*
 * Registers an attached Brush property, black by default, that children inherit from their nearest
 * ancestor setting it; the accessors skip a null target, and the getter then returns null.
 */
using System.Windows;
using System.Windows.Media;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class IconFillColorBehavior : DependencyObject
    {
        /// <summary>
        /// Inherits lets one value set on a container reach every nested icon.
        /// </summary>
        public static readonly DependencyProperty IconFillColorProperty = DependencyProperty.RegisterAttached(
            "IconFillColor", typeof(Brush), typeof(IconFillColorBehavior),
                new FrameworkPropertyMetadata(Brushes.Black,
                                              FrameworkPropertyMetadataOptions.Inherits));

        public static void SetIconFillColor(DependencyObject obj, object value)
        {
            obj?.SetValue(IconFillColorProperty, value);
        }

        public static Brush GetIconFillColor(DependencyObject obj)
        {
            return obj?.GetValue(IconFillColorProperty) as Brush;
        }
    }
}
