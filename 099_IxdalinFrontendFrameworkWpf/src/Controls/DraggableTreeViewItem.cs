/*
 * Tree view item whose left-button press, once its own item has handled it, keeps routing
 * unhandled, so drag handlers still receive it. Ancestor items skip the press, so a nested item's
 * selection is not overridden.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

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
                // The base handler selects the item and marks the press handled; resetting the
                // flag lets instance handlers and ancestors still see it.
                e.Handled = false;
            }
        }

        /// <summary>
        /// True when the source has no enclosing TreeViewItem, or when the nearest one is this
        /// item.
        /// </summary>
        private bool IsFromThisItem(DependencyObject source)
        {
            var item = source as TreeViewItem ?? source?.FindParent<TreeViewItem>();
            return item == null || item == this;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            // Keeps nested levels of the tree using this class as well.
            return new DraggableTreeViewItem();
        }
    }
}
