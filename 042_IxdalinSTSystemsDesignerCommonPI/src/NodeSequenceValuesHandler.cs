/*
 * Walks the technical element down a fixed chain of child names and, when the element reached has
 * children, returns one item whose value joins the text of its children with the configured name,
 * separated by semicolons. A missing technical element or a missing step gives an empty list, and
 * category and taxonomy are not read.
 */
using System.Collections.Generic;
namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    using System.Linq;

    using System.Xml.Linq;

    internal class NodeSequenceValuesHandler : IPropertyHandler
    {
        private readonly string _propertyName;
        private readonly string[] _nodes;
        private readonly string _elementsName;

        public NodeSequenceValuesHandler(string propertyName, string[] nodes, string elementsName)
        {
            _propertyName = propertyName;
            _nodes = nodes;
            _elementsName = elementsName;
        }

        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
            // Cursor that each loop step replaces with the named child, so _nodes is a path
            // downward from technical.
            XElement actualNode = technical;

            var returnList = new List<PimItem>();

            if (technical == null)
            {
                return returnList;
            }

            foreach (var node in _nodes)
            {
                actualNode = actualNode.Element(node);
                if (actualNode == null)
                {
                    return returnList;
                }
            }

            // An end element with only text produces no item, but one whose children all have
            // other names gives an empty value; children Item 'A' and Item 'B' with _elementsName
            // 'Item' give 'A;B'.
            if (actualNode.HasElements)
            {
                var childElements = actualNode.Elements(_elementsName);

                returnList.Add(new PimItem
                {
                    Ctn = ctn,
                    Property = _propertyName,
                    Aspects = null,
                    Value = string.Join(new string(';', 1), childElements.Where(e => e.Value != null).Select(e => e.Value))
                });
            }

            return returnList;
        }
    }
}
