/*
 * Holds one product's CTN, its organizational XML element and its associated technical data-set
 * elements.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal sealed class XmlDataToImport
    {
        public string Ctn { get; set; }
        public XElement Organizational { get; set; }
        public IEnumerable<XElement> Technical { get; set; }
    }
}
