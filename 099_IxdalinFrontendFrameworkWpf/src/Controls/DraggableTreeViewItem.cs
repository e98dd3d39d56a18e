namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class DraggableTreeViewItem : TreeViewItem
    {
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e != null)
            {
                // Clears any Handled flag set by the base selection logic, so ordinary
                // MouseLeftButtonDown handlers, such as the one AllowDrag attaches, still run.
                e.Handled = false;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            // Nested levels get the same container type.
            return new DraggableTreeViewItem();
        }
    }
}
