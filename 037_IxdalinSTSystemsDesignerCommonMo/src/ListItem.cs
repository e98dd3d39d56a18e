/*
 * Entry of a bullet list whose content is itself a list of formatted items, so lists can nest.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class ListItem : FormattedTextItem
    {
        public ListItem(List<FormattedTextItem> items)
        {
            Items = items;
        }

        public List<FormattedTextItem> Items
        {
            get;
        }
    }
}
