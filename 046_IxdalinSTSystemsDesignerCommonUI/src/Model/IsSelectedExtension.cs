/*
 * Defines an attached IsSelected flag whose change callback scrolls the element into view when the
 * value becomes true; changes to false do nothing. The setter skips a null target.
 */
using System.Windows;


namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    /// <summary>
    /// Attached property ViewModel.IsSelected
    /// attention - in ViewModel the property must be "IsSelected"
    /// </summary>
    public class IsSelectedExtension : DependencyObject
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(IsSelectedExtension), new PropertyMetadata(false, OnSelectedChanged));

        public static void SetIsSelected(DependencyObject s, bool value)
        {
            s?.SetValue(IsSelectedProperty, value);
        }

        public static bool GetIsSelected(DependencyObject s)
        {
            return (bool)s?.GetValue(IsSelectedProperty);
        }

        private static void OnSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The callback runs only when the value actually changes, so setting true twice in a
            // row scrolls once. Targets that are not FrameworkElements ignore the flag.
            if ((bool)args.NewValue)
            {
                (sender as FrameworkElement)?.BringIntoView();
            }
        }
    }
}
