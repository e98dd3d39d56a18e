/*
 * Maps the panel status XML document, whose root is MAP_Status, onto objects. GetPanelState
 * encodes the XML text as UTF-8, passes it to XmlUtility.Deserialize as a memory stream and casts
 * the result to PanelState, whose properties carry the element names. PanelStatus and PanelVersion
 * each map a single element whose data sits in attributes, and each Download_Item becomes a
 * DownloadItemStatus.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Ixdalin.Utilities.XML;
using System.IO;


//MAP_Status == Root Node
//	 Panel_Label
//	 Panel_PID
//	 Panel_Status
//	 Panel_Version
//	 Download_Status
//	 OS_Version
namespace Ixdalin.MAP.Communication.Common
{
    [XmlRoot("MAP_Status")]
    public class PanelState
    {

        private String m_PanelDescription;

        [XmlElement("Panel_Label")]
        public String PanelDescription
        {
            get { return m_PanelDescription; }
            set { m_PanelDescription = value; }
        }

        private String m_PanelSerialNumber;

        [XmlElement("Panel_PID")]
        public String PanelSerialNumber
        {
            get { return m_PanelSerialNumber; }
            set { m_PanelSerialNumber = value; }
        }

        private PanelStatus m_PanelStatus;

        [XmlElement("Panel_Status")]
        public PanelStatus PanelStatus
        {
            get { return m_PanelStatus; }
            set { m_PanelStatus = value; }
        }

        private PanelVersion m_PanelVersion;

        [XmlElement("Panel_Version")]
        public PanelVersion PanelVersion
        {
            get { return m_PanelVersion; }
            set { m_PanelVersion = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a document without Download_Status yields no items rather
        /// than null, unless the setter is given null.
        /// </summary>
        private List<DownloadItemStatus> m_DownloadItemStatusList = new List<DownloadItemStatus>();

        [XmlArrayItem("Download_Item")]
        [XmlArray("Download_Status")]
        public List<DownloadItemStatus> DownloadItemStatusList
        {
            get { return m_DownloadItemStatusList; }
            set { m_DownloadItemStatusList = value; }
        }


        private String m_OSVersion;
        [XmlElement("OS_Version")]
        public String OSVersion
        {
            get { return m_OSVersion; }
            set { m_OSVersion = value; }
        }

        public static PanelState GetPanelState(string xml)
        {
            // A null result passes through the cast as null; a result of any other type makes the
            // cast throw.
            return (PanelState)XmlUtility.Deserialize(typeof(PanelState), new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }


    }


    //<Panel_Status status="" source="" />
    public class PanelStatus
    {
        private String m_Status = String.Empty;

        [XmlAttribute("status")]
        public String Status
        {
            get { return m_Status; }
            // Setting Status also overwrites DisplayStatus, so after deserialization DisplayStatus
            // equals the status attribute. Set DisplayStatus afterwards to show different text.
            set { m_Status = value; m_DisplayStatus = value; }
        }

        private String m_DisplayStatus = String.Empty;

        /// <summary>
        /// Left out of the XML, so it holds only the copy taken from Status or a value assigned in
        /// code.
        /// </summary>
        [XmlIgnoreAttribute()]
        public String DisplayStatus
        {
            get { return m_DisplayStatus; }
            set { m_DisplayStatus = value; }
        }

        private String m_ConfigPath = String.Empty;

        [XmlAttribute("source")]
        public String ConfigPath
        {
            get { return m_ConfigPath; }
            set { m_ConfigPath = value; }
        }
    }

    //<Panel_Version version="" date="" />
    public class PanelVersion
    {
        /// <summary>
        /// The fields start empty, so missing version or date attributes read as empty strings.
        /// </summary>
        string m_Version = string.Empty;
        [XmlAttribute("version")]
        public String Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }

        string m_Date = string.Empty;
        [XmlAttribute("date")]
        public String Date
        {
            get { return m_Date; }
            set { m_Date = value; }
        }
    }

     }
