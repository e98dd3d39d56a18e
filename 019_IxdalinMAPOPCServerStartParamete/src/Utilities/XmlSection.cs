using System.Xml;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Utilities
{
    /// <summary>
    ///     Gives the emptied section element mapopc/name of a start-parameters document (made when missing).
    /// </summary>
    internal static class XmlSection
    {
        public static XmlElement Empty(XmlDocument doc, string name)
        {
            var root = doc.SelectSingleNode("mapopc") ?? doc.AppendChild(doc.CreateElement("mapopc"));
            var section = root.SelectSingleNode(name) as XmlElement;
            if (section == null)
            {
                section = doc.CreateElement(name);
                root.AppendChild(section);
            }

            section.RemoveAll();
            return section;
        }

        public static XmlElement Add(XmlNode parent, string name, params string[] attributes)
        {
            var element = parent.OwnerDocument.CreateElement(name);
            for (var i = 0; i + 1 < attributes.Length; i += 2)
            {
                element.SetAttribute(attributes[i], attributes[i + 1]);
            }

            parent.AppendChild(element);
            return element;
        }
    }
}
