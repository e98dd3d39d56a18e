/*
 * Builds localized taxonomy values for an article from the PIM category, taxonomy and translation
 * XML. HandleProperty walks a configured element path in the category node, picks the child marked
 * by a configured attribute, and reads the taxonomy id of its first childless value element. It
 * then finds the matching leaf taxonomy nodes plus some of their taxonomy ancestors. It emits one
 * PimItem per language that has a translation for any node in that chain. Each item's value is the
 * serialized category/value display chain for that language.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class TaxonomyHandler : IPropertyHandler
    {
        private ISerializer _serializer;
        private string _propertyName;
        /// <summary>
        /// Element names followed in order from the category node; every step must exist and have
        /// child elements.
        /// </summary>
        private string[] _nodePath;
        private string _attributeName;
        private string _attributeValue;

        public TaxonomyHandler(ISerializer serializer, string propertyName, string[] nodePath, string attributeName, string attributeValue)
        {
            _serializer = serializer;
            _propertyName = propertyName;
            _nodePath = nodePath;
            _attributeName = attributeName;
            _attributeValue = attributeValue;
        }

        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
            var categoryNode = category;

            List<PimItem> returnList = new List<PimItem>();

            // If a step is missing or has no children, an empty list is returned, so the path's
            // last element must also have children.
            foreach (string currNode in _nodePath)
            {
                categoryNode = categoryNode.Element(currNode);

                if (categoryNode == null ||
                    !categoryNode.HasElements)
                {
                    return returnList;
                }
            }

            //identificam in care element bagam taxonomy-ul
            XElement taxonomyNode = categoryNode.Elements().FirstOrDefault(e => e.Attributes().Any(a => a.Name == _attributeName && a.Value == _attributeValue));

            // A missing child whose _attributeName attribute equals _attributeValue yields no
            // items rather than an error.
            if (taxonomyNode == null)
            {
                return returnList;
            }

            var taxonomyId = taxonomyNode.Descendants("value").FirstOrDefault(d => !d.HasElements).Attribute("id").Value;
            // Only childless taxonomy elements with the matching id qualify; the next statement
            // adds their taxonomy ancestors, nearest first, minus the last two in that order.
            var taxonomies = taxonomy.Element("taxonomy").Descendants("taxonomy").Where(d => !d.HasElements && d.Attribute("id").Value == taxonomyId);

            //construieste intreaga secventa de categorii si aspecte
            var sequence = taxonomies.Concat(taxonomies.Ancestors("taxonomy").Take(taxonomies.Ancestors("taxonomy").Count() - 2));

            var languages = GetPossibleLanguages(sequence, taxonomy.Element("translations"));
            // Each language becomes the item's single aspect, and the same sequence is translated
            // and serialized separately for each language.
            returnList.AddRange(
                        languages
                            .Select(l => new PimItem
                            {
                                Ctn = ctn,
                                Aspects = new string[] { l },
                                Property = _propertyName,
                                Value = _serializer.Serialize(GetTaxonomySequence(sequence, l, taxonomy.Element("translations")), false)
                            }));

            return returnList;
        }

        /// <summary>
        /// Turns each taxonomy node into a pair of category key and node key. Each pair gets
        /// display texts for the language, looked up by key in the translations element's
        /// categories and taxonomies sections.
        /// </summary>
        private PimTaxonomyAspect[] GetTaxonomySequence(IEnumerable<XElement> sequence, string language, XElement translations)
        {
            var retVal = new List<PimTaxonomyAspect>();

            foreach (var rootOfTaxonomy in sequence)
            {
                var categoryKey = rootOfTaxonomy.Attribute("category-key").Value;
                var categoryTranslationsNode = translations.Element("categories").Elements().FirstOrDefault(e => e.Attribute("key").Value == categoryKey);

                var aspectKey = rootOfTaxonomy.Attribute("key").Value;
                var aspectTranslationsNode = translations.Element("taxonomies").Elements().FirstOrDefault(e => e.Attribute("key").Value == aspectKey);

                // A display text is used only when a child's lang attribute equals the language
                // exactly; otherwise the raw key is shown.
                retVal.Add(new PimTaxonomyAspect
                {
                    AspectId = categoryKey,
                    ValueId = aspectKey,
                    AspectDisplay =
                                language?.Substring(0, 2) != null && categoryTranslationsNode != null && categoryTranslationsNode.Elements().Any(e => e.Attribute("lang").Value == language) ?
                                categoryTranslationsNode.Elements().FirstOrDefault(e => e.Attribute("lang").Value == language).Value :
                                categoryKey,
                    ValueDisplay =
                                language?.Substring(0, 2) != null && aspectTranslationsNode != null && aspectTranslationsNode.Elements().Any(e => e.Attribute("lang").Value == language) ?
                                aspectTranslationsNode.Elements().FirstOrDefault(e => e.Attribute("lang").Value == language).Value :
                                aspectKey
                });
            }

            // The sequence runs from the leaf outward, so reversing puts the outermost category
            // first.
            retVal.Reverse();

            return retVal.ToArray();
        }

        private IEnumerable<string> GetPossibleLanguages(IEnumerable<XElement> sequence, XElement translations)
        {
            // Gathers every lang attribute from translation elements whose key equals a node's key
            // or category-key; Distinct removes repeats across nodes.
            var retVal = translations.Descendants("translation").Where(t => sequence.Any(s => s.Attribute("key").Value == t.Attribute("key").Value || s.Attribute("category-key").Value == t.Attribute("key").Value)).SelectMany(t => t.Elements().Select(e => e.Attribute("lang").Value));

            return retVal.Count() <= 0 ? Enumerable.Empty<string>() : retVal.Distinct();
        }

    }
}
