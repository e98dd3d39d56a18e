using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Context menu that shows only items with visibility of <see cref="Visibility.Visible"/>.
    /// </summary>
    public class OptionalContextMenu : ContextMenu
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OptionalContextMenu"/> class.
        /// </summary>
        public OptionalContextMenu()
        {
            // The menu starts collapsed and turns visible only when a visible MenuItem container
            // is prepared; it never collapses again after that.
            this.Visibility = Visibility.Collapsed;
        }

        /// <inheritdoc />
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            if (item is MenuItem menuItem && menuItem.Visibility == Visibility.Visible)
            {
                this.Visibility = Visibility.Visible;
            }

            base.PrepareContainerForItemOverride(element, item);
        }
    }
}
