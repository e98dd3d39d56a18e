using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Provides access to the nested level.
    /// </summary>
    public class NestingLevelBehavior : DependencyObject
    {
        /// <summary>
        /// Identifies the Level attached property.
        /// </summary>
        public static readonly DependencyProperty LevelProperty =
            DependencyProperty.RegisterAttached("Level", typeof(int), typeof(NestingLevelBehavior), new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Sets the value of the Level attached property.
        /// </summary>
        /// <param name="obj">The object to which the attached property is written.</param>
        /// <param name="value">The nested level.</param>
        public static void SetLevel(DependencyObject obj, object value)
        {
            // The value must be a boxed int; any other type, such as a long or a string, makes
            // SetValue throw ArgumentException.
            obj?.SetValue(LevelProperty, value);
        }

        /// <summary>
        /// Gets the value of the Level attached property from a System.Windows.DependencyObject.
        /// </summary>
        /// <param name="obj">The object from which the Level property value is read.</param>
        /// <returns>The nested level.</returns>
        public static int GetLevel(DependencyObject obj)
        {
            // A null object reads as 0, the same as the registered default.
            return (int)(obj?.GetValue(LevelProperty) ?? 0);
        }
    }
}
