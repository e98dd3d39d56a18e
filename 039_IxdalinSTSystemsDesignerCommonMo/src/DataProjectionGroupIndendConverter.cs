/*
 * Turns a projection row into a left margin that indents it by tree depth, 20 units per level,
 * with the top pulled up by 1.
 */
using System;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    public class DataProjectionGroupIndendConverter: IValueConverter
    {
        const int LevelIndend = 20;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A node is indented one level past its parent group, so a node under a level-2 group
            // gets 60 while the group itself gets 40.
            if(value is ProjectionNode node)
            {
                return new System.Windows.Thickness((node.Parent.Level + 1) * LevelIndend, -1, 0, 0);

            }
            if(value is ProjectionGroup group)
            {
                return new System.Windows.Thickness(group.Level * LevelIndend, -1, 0, 0);
            }
            // Anything else gets a zero margin.
            return new System.Windows.Thickness();
        }

        /// <summary>
        /// Only one-way use is supported; converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        #endregion
    }
}
