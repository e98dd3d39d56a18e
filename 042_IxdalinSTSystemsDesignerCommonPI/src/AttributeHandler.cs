/*
 * Produces at most one PimItem holding the value of a single XML attribute, found by local name so
 * that any namespace is ignored. When a node path was given, the attribute is read from the
 * element reached by walking that path down from the category element, and the technical element
 * is ignored. Without a path it is read straight from the technical element, and the category is
 * ignored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class AttributeHandler : IPropertyHandler
    {
        private readonly string _attributeName;
        private readonly string _propertyName;
        /// <summary>
        /// Null when the two-argument constructor is used, which selects technical-element mode in
        /// HandleProperty. An empty array reads the attribute from the category element itself.
        /// </summary>
        private readonly string[] _nodePath;

        public AttributeHandler(string propertyName, string attributeName)
        {
            _attributeName = attributeName;
            _propertyName = propertyName;
        }

        public AttributeHandler(string propertyName, string[] nodePath, string attributeName)
            : this(propertyName, attributeName)
        {
            _nodePath = nodePath;
        }

        /// <summary>
        /// Returns an empty list rather than null on every miss: a broken path, an absent
        /// attribute, or a null technical element in path-less mode. When a path is set, category
        /// must be non-null.
        /// </summary>
        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
            List<PimItem> result = new List<PimItem>();

            // Any missing step in the path ends the walk with an empty result.
            if (_nodePath != null)
            {
                XElement current = category;
                foreach (string node in _nodePath)
                {
                    current = current.Element(node);
                    if (current == null)
                    {
                        return result;
                    }
                }

                // FirstOrDefault keeps only the first attribute with the matching local name, and
                // the item carries no aspects.
                XAttribute attribute = current.Attributes().FirstOrDefault(a => a.Name.LocalName == _attributeName);
                if (attribute != null)
                {
                    result.Add(new PimItem
                                   {
                                       Ctn = ctn,
                                       Property = _propertyName,
                                       Aspects = null,
                                       Value = attribute.Value
                                   });
                }
            }
            else if (technical != null)
            {
                XAttribute attribute = technical.Attributes().FirstOrDefault(a => a.Name.LocalName == _attributeName);

                if (attribute != null)
                {
                    result.Add(new PimItem
                                   {
                                       Ctn = ctn,
                                       Property = _propertyName,
                                       Aspects = null,
                                       Value = attribute.Value
                                   });
                }
            }
            return result;
        }
    }
}
