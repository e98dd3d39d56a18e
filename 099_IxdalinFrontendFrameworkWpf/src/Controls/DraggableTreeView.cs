/*
 * Tree view whose item containers are DraggableTreeViewItem instances, so even the top level uses
 * the changed press handling.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public class DraggableTreeView : TreeView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DraggableTreeViewItem();
        }
    }
}
