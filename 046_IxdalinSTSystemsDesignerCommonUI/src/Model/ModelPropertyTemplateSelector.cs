/*
 * Chooses a DataTemplate for a PropertyDescriptor by resolving the resource key named by its
 * SelectorTemplate definition, searching from the container element. Results are cached per key
 * for the life of the selector, null included, so the first lookup of a key decides all later
 * ones.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    internal class ModelPropertyTemplateSelector : DataTemplateSelector
    {
        private Dictionary<string, DataTemplate> _cache = new Dictionary<string, DataTemplate>();

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            PropertyDescriptor pd = item as PropertyDescriptor;
            if (pd != null)
            {
                // A cache hit returns before the container is checked, so a key found once is
                // served even when the container is not a FrameworkElement.
                if (_cache.TryGetValue(pd.Definition.TemplateDefinition.SelectorTemplate, out DataTemplate cachedTemplate))
                {
                    return cachedTemplate;
                }

                if (container is FrameworkElement element)
                {
                    DataTemplate retTemplate = element.TryFindResource(pd.Definition.TemplateDefinition.SelectorTemplate) as DataTemplate;
                    _cache[pd.Definition.TemplateDefinition.SelectorTemplate] = retTemplate;

                    return retTemplate;
                }
            }

            return null;
        }
    }
}
