namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public class DraggableTreeViewItem : TreeViewItem
    {
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (e != null && !this.IsFromThisItem(e.OriginalSource as DependencyObject))
            {
                // A nested item already processed this press; ancestors leave selection alone.
                return;
            }

            base.OnMouseLeftButtonDown(e);
            if (e != null)
            {
                // Clears any Handled flag set by the base selection logic, so ordinary
                // MouseLeftButtonDown handlers, such as the one AllowDrag attaches, still run.
                e.Handled = false;
            }
        }

        private bool IsFromThisItem(DependencyObject source)
        {
            while (source != null && !(source is TreeViewItem))
            {
                source = source is Visual ? VisualTreeHelper.GetParent(source) : LogicalTreeHelper.GetParent(source);
            }

            return source == null || source == this;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            // Nested levels get the same container type.
            return new DraggableTreeViewItem();
        }
    }
}
