using System.Windows;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Behaviors
{
    /// <summary>
    /// Attached SortingMemberPath of a GridViewColumn: the property a click on its header sorts by.
    /// </summary>
    public static class ListViewExtension
    {
        public static readonly DependencyProperty SortingMemberPathProperty =
            DependencyProperty.RegisterAttached("SortingMemberPath", typeof(string), typeof(ListViewExtension));

        public static string GetSortingMemberPath(DependencyObject column)
        {
            return (string)column?.GetValue(SortingMemberPathProperty);
        }

        public static void SetSortingMemberPath(DependencyObject column, string value)
        {
            column.SetValue(SortingMemberPathProperty, value);
        }
    }
}
