/*
 * Formatted text item holding list entries; the given list is stored by reference.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class BulletList : FormattedTextItem
    {
        public BulletList(List<ListItem> items)
        {
            Items = items;
        }

        public List<ListItem> Items
        {
            get;
        }
    }
}
