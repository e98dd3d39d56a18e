/*
 * Follows a fixed path of child names from the category element and returns one item holding the
 * text of the element reached, or an empty list as soon as a step is missing.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class NodeValueHandler : IPropertyHandler
    {
        private string _propertyName;
        private string[] _nodes;

        public NodeValueHandler(string propertyName, string[] nodes)
        {
            _propertyName = propertyName;
            _nodes = nodes;
        }

        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
            // With an empty _nodes array the category element itself supplies the value.
            XElement actualNode = category;

            var returnList = new List<PimItem>();

            foreach (var node in _nodes)
            {
                actualNode = actualNode.Element(node);
                if (actualNode == null)
                {
                    return returnList;
                }
            }

            returnList.Add(new PimItem { Ctn = ctn, Property = _propertyName, Aspects = null, Value = actualNode.Value });

            return returnList;
        }
    }
}
