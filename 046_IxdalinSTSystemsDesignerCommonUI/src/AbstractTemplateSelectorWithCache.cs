using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Template selector that names the template for an item and looks the name up in the
    /// container's resources; each name is looked up once and kept.
    /// </summary>
    public abstract class AbstractTemplateSelectorWithCache : DataTemplateSelector
    {
        private readonly Dictionary<string, DataTemplate> _cache = new Dictionary<string, DataTemplate>();

        public abstract string GetTemplateName(object item);

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var name = GetTemplateName(item);
            if (name == null)
            {
                return null;
            }

            if (!_cache.TryGetValue(name, out var template))
            {
                template = (container as FrameworkElement)?.TryFindResource(name) as DataTemplate
                           ?? Application.Current?.TryFindResource(name) as DataTemplate;
                if (template != null)
                {
                    _cache[name] = template;
                }
            }

            return template;
        }
    }
}
