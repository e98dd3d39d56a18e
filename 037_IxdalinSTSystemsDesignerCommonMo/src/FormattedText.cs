/*
 * Splits formatted items into a subheading string and body items. Only the first Subheading's text
 * is kept, or an empty string if there is none, and every Subheading is dropped from Items. Any
 * further subheadings therefore disappear.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class FormattedText
    {
        public FormattedText() : this(new List<FormattedTextItem>()) { }

        public FormattedText(List<FormattedTextItem> items)
        {
            Subheading = items.FirstOrDefault(item => item is Subheading) is Subheading subheadingItem ? subheadingItem.Text : "";

            Items = items.Where(item => !(item is Subheading)).ToList();
        }

        public List<FormattedTextItem> Items
        {
            get;
        }

        public string Subheading
        {
            get;set;
        }
    }
}
