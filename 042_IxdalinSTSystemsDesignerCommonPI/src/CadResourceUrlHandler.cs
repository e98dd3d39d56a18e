/*
 * Extracts per-language URLs from one public resource block of a given type under the category
 * element. HandleProperty walks the node path and picks the first child that is public, of the
 * requested type and not empty. It then descends into that block's URL container and turns each
 * res child into a PimItem whose aspect is the language and whose value is the src attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    public sealed class CadResourceUrlHandler : IPropertyHandler
    {
        private const string ResourceTag = "res";

        private const string LangAttribute = "lang";

        private const string SourceAttribute = "src";

        private const string TypeAttribute = "type";

        private const string SecurityAttribute = "security";

        private const string ResourceSecurity = "public";

        private readonly string _propertyName;

        private readonly string[] _nodePath;

        private readonly string _resourceType;

        private readonly string _urlElements;

        public CadResourceUrlHandler(string propertyName, string[] nodePath, string resourceType, string urlElements)
        {
            _propertyName = propertyName;
            _nodePath = nodePath;
            _resourceType = resourceType;
            _urlElements = urlElements;
        }

        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
            XElement current = category;
            List<PimItem> result = new List<PimItem>();
            foreach (string node in _nodePath)
            {
                current = current.Element(node);
                // A step that is missing or has no child elements ends the walk with an empty
                // result. Category must be non-null when the path is non-empty.
                if (current == null || !current.HasElements)
                {
                    return result;
                }
            }

            // Only the first matching block is used, unlike DocumentsProductHandler, which merges
            // all of them. The null-conditional yields null when no block matches or when the
            // block lacks the URL container, and that null leads to an empty result.
            current = current.Elements()
                .FirstOrDefault(
                    e =>
                    {
                        return e.Attribute(SecurityAttribute) != null
                               && e.Attribute(SecurityAttribute).Value.Equals
                                   (ResourceSecurity, StringComparison.Ordinal)
                               && e.Attribute(TypeAttribute) != null
                               && e.Attribute(TypeAttribute).Value.Equals(_resourceType, StringComparison.Ordinal)
                               && e.HasElements;
                    })
                ?.Element(_urlElements);

            if (current != null)
            {
                // Every res element must have a lang attribute or the Select throws. "en" is
                // rewritten to "en-US" and other codes pass through unchanged, while a missing src
                // attribute gives a null value.
                result.AddRange(
                    current.Elements(ResourceTag).Select(
                        s => new PimItem
                                 {
                                     Ctn = ctn,
                                     Property = _propertyName,
                                     Aspects = new[]
                                                   {
                                                       s.Attribute(LangAttribute).Value == "en"
                                                           ? "en-US"
                                                           : s.Attribute(LangAttribute).Value
                                                   },
                                     Value = s.Attribute(SourceAttribute)?.Value
                                 }));
            }

            return result;
        }
    }
}
