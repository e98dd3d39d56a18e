/*
 * Picks an icon template for an update entry from the resource whose key is its Type followed by
 * Icon, for example NewVersionIcon. Other items, and containers that are not FrameworkElements,
 * fall back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

internal class UpdateEntryIconSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is UpdateEntry updateEntry)
        {
            string resourceKey = updateEntry.Type + "Icon";

            if (container is FrameworkElement element)
            {
                return element.TryFindResource(resourceKey) as DataTemplate;
            }
        }

        return base.SelectTemplate(item, container);
    }
}
