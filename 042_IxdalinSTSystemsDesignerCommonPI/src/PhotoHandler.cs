/*
 * Turns one photo reference in a product's category XML into at most one PimItem. HandleProperty
 * walks a fixed element path down from the category element and picks a child by position. It
 * takes that child's first element as the photo and keeps its attribute only when the value ends
 * with the configured extension. The item's value comes from the overridable GetValueData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    public class PhotoHandler : IPropertyHandler
    {
        private readonly string _propertyName;
        private readonly string[] _nodePath;
        private readonly string _attributeName;
        private readonly bool _countrySensitive;
        private readonly int _index;
        private readonly string _extension;

        public PhotoHandler(
            string propertyName,
            string[] nodePath,
            string attributeName,
            int index,
            string extension = "",
            bool countrySensitive = false
        )
        {
            _propertyName = propertyName;
            _nodePath = nodePath;
            _attributeName = attributeName;
            _countrySensitive = countrySensitive;
            _index = index;
            _extension = extension;
        }

        protected string PropertyName => _propertyName;

        protected string[] NodePath => _nodePath;

        protected string AttributeName => _attributeName;

        protected bool CountrySensitive => _countrySensitive;

        protected int Index => _index;

        public IEnumerable<PimItem> HandleProperty(
            string ctn,
            XElement category,
            XElement technical,
            XElement taxonomy
        )
        {
            var node = category;
            var result = new List<PimItem>();

            // Each step takes the first child with that name. A missing step, or one with no
            // children, ends the walk with an empty list; e.g. path ["A","B"] needs category/A/B
            // to exist and have children.
            foreach (var nodeName in NodePath)
            {
                node = node.Element(nodeName);

                if (node == null || !node.HasElements)
                {
                    return result;
                }
            }

            // Index is zero-based over all child elements of the last path node, whatever their
            // names; an index past the end gives null and so no item.
            var photosNode = node.Elements().ElementAtOrDefault(Index);

            if (photosNode == null || !photosNode.HasElements)
            {
                return result;
            }

            var photo = photosNode.Elements().FirstOrDefault();

            // A photo lacking AttributeName gives no item. An empty extension matches every
            // value.
            if (photo == null || photo.Attribute(AttributeName) == null
                || !photo.Attribute(AttributeName).Value.EndsWith(_extension))
            {
                return result;
            }

            result.Add(new PimItem
            {
                Ctn = ctn,
                Property = PropertyName,
                Aspects = CountrySensitive ? new[] { "Business Unit" } : null,
                Value = GetValueData(photo),
            });

            return result;
        }

        protected virtual string GetValueData(
            XElement element
        )
        {
            // The base version returns the attribute text, or empty when it is absent; subclasses
            // can return another form.
            ArgumentChecker.ThrowIfNullFast(element);
            return element.Attribute(AttributeName)?.Value ?? string.Empty;
        }
    }
}
