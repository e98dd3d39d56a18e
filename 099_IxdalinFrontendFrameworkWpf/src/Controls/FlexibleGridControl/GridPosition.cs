/*
 * Mutable row and column pair; values are stored as given, with no range checks.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls.FlexibleGridControl
{
    public class GridPosition
    {
        public GridPosition(int row, int column)
        {
            this.Row = row;
            this.Column = column;
        }

        public int Row { get; set; }

        public int Column { get; set; }
    }
}
