/*
 * Picks the style for each About entry by its expandable flag and looks it up as a resource from
 * the item's container. Each looked-up style is cached by key, so later items with the same key
 * skip the resource search.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TextResources=Ixdalin.ST.SystemsDesigner.Common.Application.UI.TextResources;


namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    public class AboutEntryStyleSelector : StyleSelector
    {
        private const string DefaultStyleKey = "AccordionItemStyle";
        private const string ExpandableStylePrefix = "Expandable";
        private const string HeaderedStylePrefix = "Headered";

        private Dictionary<string, Style> _cache = new Dictionary<string, Style>();

        public override Style SelectStyle(object item, DependencyObject container)
        {
            AboutEntry entry = item as AboutEntry;
            // An expandable entry gives "ExpandableAccordionItemStyle" and any other entry gives
            // "HeaderedAccordionItemStyle", so the cache holds at most two keys.
            string styleKey = ((entry.IsExpandable) ? ExpandableStylePrefix : HeaderedStylePrefix) + DefaultStyleKey;
            if (_cache.TryGetValue(styleKey, out Style result))
            {
                return result;
            }
            if (container is FrameworkElement fe)
            {
                Style rfStyle = fe.TryFindResource(styleKey) as Style;
                _cache[styleKey] = rfStyle;
                return rfStyle;
            }

            return null;
        }
    }
}
