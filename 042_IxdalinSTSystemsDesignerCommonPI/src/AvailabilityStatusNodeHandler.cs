/*
 * Builds availability items for a product: one PimItem per availability status, each listing the
 * countries where that status applies. The countries come first from the status child elements and
 * are then extended with countries from a regions attribute. HandleProperty runs
 * GetCountriesFromStatus and hands its list to GetCountriesFromRegions, which may append to an
 * existing "Available" item or add one. St4 codes are translated through CountryProvider and
 * AvailabilityStatusProvider. Only the category element is read, and it must not be null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class AvailabilityStatusNodeHandler : IPropertyHandler
    {
        private const string Separator = ";";
        private readonly string _propertyName;
        private readonly string _statusNode;
        private readonly string _regionsAttributeName;

        public AvailabilityStatusNodeHandler(string propertyName, string statusNode, string regionsAttributeName)
        {
            _propertyName = propertyName;
            _statusNode = statusNode;
            _regionsAttributeName = regionsAttributeName;
        }

        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
           var countriesFromStatus = GetCountriesFromStatus(ctn, category);
           return GetCountriesFromRegions(countriesFromStatus, ctn, category);
        }

        /// <summary>
        /// Each child of the status node that has any attribute contributes: its VkORG attribute
        /// selects countries and its text selects a status. Children whose code maps to no
        /// countries, or whose status is unknown, are skipped. Example: children VkORG="6789" with
        /// text S3 and VkORG="0629" with text S9 both map to Available, giving one item with aspect
        /// Available and value "Austria;Germany;Switzerland;Singapore". Duplicate countries are not
        /// removed.
        /// </summary>
        private List<PimItem> GetCountriesFromStatus(string ctn, XElement element)
        {
            List<PimItem> result = new List<PimItem>();
            element = element.Element(_statusNode);
            if (element == null || !element.HasElements)
            {
                return result;
            }

            List<XElement> elementsWithAttributes =
                element.Elements().Where(e => e.HasAttributes).ToList();

            Dictionary<string, List<string>> maps = new Dictionary<string, List<string>>();

            foreach (XElement elementWithAttribute in elementsWithAttributes)
            {
                List<string> countriesFromSt4Status =
                    CountryProvider.ConvertToCountriesFromSt4Status(elementWithAttribute.Attribute("VkORG")?.Value ?? string.Empty);

                string availabilityStatus =
                    AvailabilityStatusProvider.ConvertToAvailabilityStatus(elementWithAttribute.Value);

                if (countriesFromSt4Status.Any() && !string.IsNullOrEmpty(availabilityStatus))
                {
                    if (maps.ContainsKey(availabilityStatus))
                    {
                        maps[availabilityStatus].AddRange(countriesFromSt4Status);
                    }
                    else
                    {
                        // The list stored here is the fresh copy returned by CountryProvider, so
                        // later AddRange calls on it never touch the static tables.
                        maps.Add(availabilityStatus, countriesFromSt4Status);
                    }
                }
            }

            result.AddRange(
                maps.Select(map => new PimItem { Ctn = ctn, Property = _propertyName, Aspects = new[] { map.Key }, Value = string.Join(Separator, map.Value) }));

            return result;
        }

        /// <summary>
        /// Mutates and returns the list it receives. Region codes are split on the separator, and
        /// the mapped countries are appended to the item whose aspects contain Available, or form a
        /// new Available item if none exists. Example: regions "10CBT-DE" with an existing
        /// Available value "Singapore" gives "Singapore;GermanySTIE;NetherlandsSTIE".
        /// </summary>
        private IEnumerable<PimItem> GetCountriesFromRegions(List<PimItem> result, string ctn, XElement element)
        {
            XAttribute regionsAttribute = element.Attributes().FirstOrDefault(a => a.Name.LocalName == _regionsAttributeName);
            if (regionsAttribute != null)
            {
                List<string> countriesFromRegions =
                    CountryProvider.ConvertToCountriesFromSt4Regions(regionsAttribute.Value.Split(Separator.ToCharArray()).ToList());
                if (countriesFromRegions.Any())
                {
                    PimItem item = result.FirstOrDefault(
                        p => p.Ctn == ctn && p.Property == _propertyName && p.Aspects.Any(c => c == "Available"));
                    if (item != null)
                    {
                        item.Value += Separator + string.Join(Separator, countriesFromRegions);
                    }
                    else
                    {
                        result.Add(new PimItem
                                       {
                                           Ctn = ctn,
                                           Property = _propertyName,
                                           Aspects = new[] { "Available" },
                                           Value = string.Join(Separator, countriesFromRegions)
                                       });
                    }
                }
            }

            return result;
        }
    }
}
