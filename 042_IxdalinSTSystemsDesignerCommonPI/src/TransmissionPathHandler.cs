/*
 * Walks the technical element down a fixed chain of child names and takes the text of the first
 * child with the configured name. It turns a phrase such as 'maximum N device' in that text into
 * an item whose value is N as a string. Missing input or a missing path step gives an empty list,
 * and text without that phrase gives the value -1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class TransmissionPathHandler : IPropertyHandler
    {
        private readonly string _propertyName;
        private readonly string[] _nodes;
        private readonly string _elementsName;
        /// <summary>
        /// Value returned when the message lacks the device-count phrase, so the property is still
        /// reported.
        /// </summary>
        private readonly string _valueForNotFound = "-1";


        public TransmissionPathHandler(string propertyName, string[] nodes, string elementsName)
        {
            _propertyName = propertyName;
            _nodes = nodes;
            _elementsName = elementsName;
        }

        public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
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

            // End elements without children yield no item, even if their own text holds the
            // phrase.
            if (actualNode.HasElements)
            {
                var childElements = actualNode.Elements(_elementsName);
                // FirstOrDefault() yields null when the path ends in an element that has children but none with
                // the configured name. The null filter never drops anything, because
                // XElement.Value is never null.
                var optimizedMessage = childElements
                    .Where(e => e.Value != null)
                    .Select(e => e.Value).FirstOrDefault();
                if (optimizedMessage == null)
                {
                    return returnList;
                }

                var numberOfDevices = GetNumberOfDevicesByFileMessage(optimizedMessage);
                returnList.Add(new PimItem { Ctn = ctn, Property = _propertyName, Aspects = null, Value = numberOfDevices });
            }

            return returnList;
        }

        private string GetNumberOfDevicesByFileMessage(string valueMessage)
        {
            // Case-sensitive and uses the first match, and 'devices' also matches because only the
            // prefix 'device' is required; 'up to maximum 8 devices' gives group 1 = '8'.
            var match = Regex.Match(valueMessage, @"maximum (\d+) device");
            if (!match.Success)
            {
                return _valueForNotFound;
            }

            return match.Groups[1].Value;
        }
    }
}
