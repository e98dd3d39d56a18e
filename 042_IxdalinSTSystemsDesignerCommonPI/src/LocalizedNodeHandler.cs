/*
 * Returns the localized texts under a node path of the category element, one PimItem per child of
 * the final node. Each item takes the child's lang attribute as its aspect ("en" becomes "en-US")
 * and the child's text as its value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class LocalizedNodeHandler : IPropertyHandler
    {
        private string _propertyName;
        private string[] _nodes;

        public LocalizedNodeHandler(string propertyName, string[] nodes)
        {
            _propertyName = propertyName;
            _nodes = nodes;
        }

        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
            XElement current = category;
            List<PimItem> result = new List<PimItem>();
            foreach (string node in _nodes)
            {
                current = current.Element(node);
                // A missing or childless step yields an empty list. Every child of the final node
                // must carry a lang attribute, or the Select throws when it is enumerated.
                if (current == null || !current.HasElements)
                {
                    return result;
                }
            }

            result.AddRange(current.Elements().Select(
                e => new PimItem
                         {
                             Ctn = ctn,
                             Property = _propertyName,
                             Aspects = new[] { e.Attribute("lang").Value == "en" ? "en-US" : e.Attribute("lang").Value },
                             Value = e.Value
                         }));

            return result;
        }
    }
}
