/*
 * Produces template decorator view models for a node from a comma-separated attribute on its
 * product info, pairing each name with the node as content. The attribute id is resolved once per
 * converter instance, and the split name lists are cached by product info id, so nodes that share
 * a product reuse one list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Converters
{
    public class ProductTemplateDecoratorsProvider : IValueConverter
    {
        private readonly Dictionary<int, List<string>> _cache = new Dictionary<int, List<string>>();

        /// <summary>
        /// -1 marks the attribute id as not yet resolved; it is looked up from the first node
        /// converted.
        /// </summary>
        private int _decoratorsId = -1;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var node = value as Node;
            if (node == null)
            {
                return Enumerable.Empty<TemplateDecoratorViewModel>();
            }
            if (_decoratorsId == -1)
            {
                _decoratorsId = node.RuntimeContext.Helper.GetAttributeId("ViewTemplateDecorators");
            }

            List<string> names;
            if (!_cache.TryGetValue(node.ProductInfo.Id, out names))
            {
                string nameAttr;
                if (node.ProductInfo.Attributes.TryGet(_decoratorsId, out nameAttr) &&
                    !string.IsNullOrEmpty(nameAttr))
                {
                    // Splits on commas without trimming, so "Frame,Label" gives two names; a
                    // missing or empty attribute gives an empty list, which is cached as well.
                    names = nameAttr.Split(',').ToList();
                }
                else
                {
                    names = new List<string>();
                }

                _cache[node.ProductInfo.Id] = names;
            }

            // The Select is lazy, so each enumeration of the result creates new view models.
            return names.Select(s => new TemplateDecoratorViewModel { Content = node, DecoratorName = s });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
