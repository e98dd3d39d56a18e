/*
 * Describes the download progress of one device as XML attributes: siid, name and version strings,
 * plus total and sent byte counts. PanelState reads it as a Download_Item element.
 */
using System;
using System.Xml.Serialization;

namespace Ixdalin.MAP.Communication.Common
{
    public class DownloadItemStatus
    {

        /// <summary>
        /// The string fields start empty rather than null, so an attribute missing from the XML
        /// still reads as an empty string after deserialization.
        /// </summary>
        private String m_DeviceSiid = String.Empty;

        [XmlAttribute("siid")]
        public String DeviceSiid
        {
            get { return m_DeviceSiid; }
            set { m_DeviceSiid = value; }
        }

        private String m_DeviceName = String.Empty;

        [XmlAttribute("name")]
        public String DeviceName
        {
            get { return m_DeviceName; }
            set { m_DeviceName = value; }
        }

        private String m_Version = String.Empty;

        [XmlAttribute("version")]
        public String Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }

        private Int64 m_TotalBytes;

        [XmlAttribute("total")]
        public Int64 TotalBytes
        {
            get { return m_TotalBytes; }
            set { m_TotalBytes = value; }
        }


       
        /// <summary>
        /// Paired with TotalBytes: the two counts together give the progress of this item.
        /// </summary>
        private Int64 m_SentBytes;

        [XmlAttribute("sent")]
        public Int64 SentBytes
        {
            get { return m_SentBytes; }
            set { m_SentBytes = value; }
        }

    }
}
