/*
 * Collects document URLs for a product from every public resource block of a given type under the
 * category element. It produces one PimItem per language, whose value joins all of that language's
 * URLs with semicolons. HandleProperty walks the node path and filters the blocks, and
 * BuildPimItems then merges their res entries by language.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class DocumentsProductHandler : IPropertyHandler
    {
        private const string ResourceTag = "res";

        private const string LangAttribute = "lang";

        private const string SourceAttribute = "src";

        private readonly string _propertyName;

        private readonly string[] _nodePath;

        private readonly string _resourceType;

        private readonly string _urlElements;

        public DocumentsProductHandler(string propertyName, string[] nodePath, string resourceType, string urlElements)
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
                // A step that is missing or has no children returns an empty list. Category must
                // be non-null when the path is non-empty.
                if (current == null || !current.HasElements)
                {
                    return result;
                }
            }

            // Unlike CadResourceUrlHandler, every matching block is kept, not just the first.
            IEnumerable<XElement> MultipleDocsTypes = 
                current.Elements().Where(
                    e => e.Attribute("security") != null 
                    && e.Attribute("security").Value.Equals("public", System.StringComparison.Ordinal) 
                    && e.Attribute("type") != null 
                    && e.Attribute("type").Value.Equals(_resourceType, System.StringComparison.Ordinal) 
                    && e.HasElements);

            List<PimItem> items = BuildPimItems(MultipleDocsTypes, ctn);
            if (items.Any())
            {
                result.AddRange(items);
            }

            return result;
        }

        /// <summary>
        /// Every matching block must contain the _urlElements child, and every res element a lang
        /// attribute, or this throws. Items are matched by their first aspect, so a second URL for
        /// the same language extends the existing value. Example: two blocks, each with a res
        /// lang="en" whose src attributes are a.pdf and b.pdf, give one item with aspect en-US and
        /// value "a.pdf;b.pdf".
        /// </summary>
        private List<PimItem> BuildPimItems(IEnumerable<XElement> MultipleDocsTypes, string ctn)
        {
            List<PimItem> pimItems = new List<PimItem>();
            MultipleDocsTypes.ForEach(documentType =>
                {
                    foreach (XElement item in documentType.Element(_urlElements).Elements(ResourceTag))
                    {
                        var lang = item.Attribute(LangAttribute).Value == "en" ? "en-US" : item.Attribute(LangAttribute).Value;
                        var pim = pimItems.FirstOrDefault(
                            p => p.Ctn == ctn && p.Property == _propertyName && p.Aspects.FirstOrDefault().Equals(lang));
                        if (pim == null)
                        {
                            pimItems.Add(new PimItem
                            {
                                Ctn = ctn,
                                Property = _propertyName,
                                Aspects = new[] { lang },
                                Value = item.Attribute(SourceAttribute)?.Value
                            });
                        }
                        else
                        {
                            pim.Value += ";" + item.Attribute(SourceAttribute)?.Value;
                        }
                    }
                });

            return pimItems;
        }
    }
}
