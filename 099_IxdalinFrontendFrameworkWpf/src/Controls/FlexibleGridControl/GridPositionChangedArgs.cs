/*
 * Carries an item together with its new GridPosition; it is a plain class, not an EventArgs
 * subclass, and both properties remain settable.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls.FlexibleGridControl
{
    public class GridPositionChangedArgs
    {
        public GridPositionChangedArgs(object item, GridPosition position)
        {
            this.Item = item;
            this.Position = position;
        }

        public object Item { get; set; }

        /// <summary>
        /// The new position of the item.
        /// </summary>
        public GridPosition Position { get; set; }
    }
}
