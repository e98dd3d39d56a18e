using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    ///     Class used for adding new properties to <see cref="GroupItem"/> 
    ///     to support new design for CBS-9760 and CBS-9761.
    /// </summary>
    public static class GroupedItemBehavior
    {
        /// <summary>
        ///     Contains infomation if <see cref="GroupItem"/> is placed at the top of <see cref="Group"/>.
        /// </summary>
        public static readonly DependencyProperty IsFirstInGroupProperty = DependencyProperty.RegisterAttached(
            "IsFirstInGroup", typeof(bool), typeof(GroupedItemBehavior), new PropertyMetadata(true));

        /// <summary>
        ///     Setter for <see cref="GroupItem.IsFirstInGroup"/>.
        /// </summary>
        /// <param name="obj">
        ///     <see cref="DependencyObject"/> whose properties will be set.
        /// </param>
        /// <param name="value">
        ///     A value indication whether the <see cref="GroupItem"/> is at the top of <see cref="Group"/>.
        /// </param>
        public static void SetIsFirstInGroup(DependencyObject obj, bool value)
        {
            // A null target is ignored silently, so an unattached or missing element never throws
            // here.
            obj?.SetValue(IsFirstInGroupProperty, value);
        }

        /// <summary>
        ///     Getter for <see cref="GroupItem.IsFirstInGroup"/>.
        /// </summary>
        /// <param name="obj">
        ///     <see cref="DependencyObject"/> whose properties will be set.
        /// </param>
        /// <returns>
        ///     A value indication whether the <see cref="GroupItem"/> is at the top of <see cref="Group"/>.
        /// </returns>
        public static bool GetIsFirstInGroup(DependencyObject obj)
        {
            // With no element, the registered default of true is returned, so callers treat an
            // unknown item as the first in its group.
            return (bool)(obj?.GetValue(IsFirstInGroupProperty) ?? true);
        }
    }
}
