/*
 * Picks the switcher template for a project configuration view by finding a resource named after
 * the view plus "Switcher", e.g. view "Wiring" uses key "WiringSwitcher"; other items use the
 * default selection.
 */
using System.Windows;
using System.Windows.Controls;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.Projects.UI
{
    internal class ViewSwitcherTemplateSelector : DataTemplateSelector
    {
        private const string SwitcherSuffix = "Switcher";

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IProjectConfigurationView itemAsView)
            {
                var templateKey = $"{itemAsView.Name}{SwitcherSuffix}";
                if (container is FrameworkElement element)
                {
                    // Returns null if the key is missing or not a DataTemplate.
                    return element.TryFindResource(templateKey) as DataTemplate;
                }
            }
            return base.SelectTemplate(item, container);
        }
    }
}
