/*
 * Selects a DataTemplate for a Node using a resource key read from the node's product attributes.
 * GetTemplateKey resolves the attribute named by TemplateAttributeName to an id once, reads its
 * string value and appends TemplateKeySuffix. SelectTemplate falls back to DefaultTemplateKey when
 * that key is null, then finds the resource from the container and caches it per key, null results
 * included. Subclasses can override GetTemplateKey to build keys another way.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class ModelTemplateSelector : DataTemplateSelector
    {
        private Dictionary<string, DataTemplate> _cache = new Dictionary<string, DataTemplate>();

        /// <summary>
        /// The id is resolved from the first node only, so changing TemplateAttributeName after
        /// that has no effect.
        /// </summary>
        private int _templateId = -1;

        public string TemplateAttributeName { get; set; }

        public string TemplateKeySuffix { get; set; } = string.Empty;

        public string DefaultTemplateKey { get; set; } = string.Empty;

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is Node model)
            {
                // For example, an attribute value "Pump" with suffix "Small" gives the key
                // "PumpSmall".
                string templateKey = GetTemplateKey(model) ?? DefaultTemplateKey;

                // An empty key, which is DefaultTemplateKey's default, yields no template and
                // never touches the cache.
                if (!string.IsNullOrEmpty(templateKey))
                {
                    if (_cache.TryGetValue(templateKey, out DataTemplate cachedTemplate))
                    {
                        return cachedTemplate;
                    }

                    if (container is FrameworkElement element)
                    {
                        DataTemplate retTemplate = element.TryFindResource(templateKey) as DataTemplate;
                        _cache[templateKey] = retTemplate;
                        return retTemplate;
                    }
                }
            }

            return null;
        }

        protected virtual string GetTemplateKey(Node model)
        {
            ArgumentChecker.ThrowIfNullFast(model);

            if (_templateId < 0)
            {
                _templateId = model.RuntimeContext.Helper.GetAttributeId(TemplateAttributeName);
            }

            // The suffix is appended only when the attribute was found.
            if (model.ProductInfo.Attributes.TryGet(_templateId, out string templateKey))
            {
                templateKey += TemplateKeySuffix;
            }

            return templateKey;
        }
    }
}
