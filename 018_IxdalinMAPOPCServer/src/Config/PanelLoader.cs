/*
 * Builds the OPC server's panel list from an XML start-parameters file next to the executing
 * assembly; the file name comes from the "startParameters" app setting. LoadAllPanels turns each
 * mapopc/panels/panel node into an OPCPanel, then fills it with internal programs and then with
 * areas and their devices. Each area is added only after its devices are created, and those
 * devices are then appended to the area looked up by siid. The XmlDocument is a static field: each
 * constructor replaces it and Dispose clears it, so LoadAllPanels needs a constructed loader that
 * has not been disposed.
 */
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Config;
using Ixdalin.MAP.Interface.Enums;
using Ixdalin.MAP.OPC.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Ixdalin.MAP.OPC.Server.Config
{
    public class PanelLoader : IDisposable
    {
        #region Attributes

        private readonly ILog logger;
        /// <summary>
        /// Static, so every PanelLoader instance loads into the document created by the most recent
        /// constructor.
        /// </summary>
        private static XmlDocument doc;
        /// <summary>
        /// Read once at construction; when true, area arm-state and ready-to-set system devices are
        /// left out of the panels.
        /// </summary>
        private readonly bool ignoreSensibleDevices;

        #endregion

        #region Constructors

        public PanelLoader()
        {
            logger = LogManager.GetLogger(typeof(PanelLoader));
            doc = new XmlDocument();
            ignoreSensibleDevices = Settings.Instance.IgnoreSensibleDevices;
        }

        #endregion

        #region Methods

        /* Loads panels from Start Parameters File */
        public List<OPCPanel> LoadAllPanels()
        {
            logger.Debug("Loading all panels for OPC Server");

            List<OPCPanel> opcpanels = new List<OPCPanel>();
            string lExecutePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // The setting is combined with the assembly directory; if the XML file is missing or
            // malformed, Load throws and no panels are returned.
            doc.Load(Path.Combine(lExecutePath, System.Configuration.ConfigurationManager.AppSettings["startParameters"]));
            XmlNodeList paneliste = doc.SelectNodes("mapopc/panels/panel");

            // An empty node list still takes this branch, and the method returns an empty list.
            if (paneliste != null)
            {
                logger.DebugFormat("Found {0} panel(s) in start parameters file", paneliste.Count);

                foreach (XmlNode panelnode in paneliste)
                {
                    // Apart from fingerprint, every attribute read below is required; a missing
                    // one yields a null attribute, and the .Value access throws and ends the whole
                    // load.
                    string panelname = panelnode.Attributes["name"].Value;

                    logger.DebugFormat("Creating panel {0} from xml file", panelname);

                    string fingerprint = string.Empty;

                    // The fingerprint attribute is optional in the start parameters file.
                    if (panelnode.Attributes["fingerprint"] != null)
                    {
                        fingerprint = panelnode.Attributes["fingerprint"].Value;
                    }

                    // The panel name is passed for two consecutive arguments. Convert.ToBoolean
                    // accepts "true" or "False" in any letter case, but "1" throws
                    // FormatException, as do non-numeric port values.
                    OPCPanel opcpanel = new OPCPanel(
                        panelnode.Attributes["ipaddress"].Value, panelname, panelname,
                        panelnode.Attributes["username"].Value,
                        panelnode.Attributes["password"].Value,
                        Convert.ToInt32(panelnode.Attributes["realtimeport"].Value),
                        Convert.ToInt32(panelnode.Attributes["userdatabaseport"].Value),
                        panelnode.Attributes["serialno"].Value,
                        panelnode.Attributes["configdir"].Value,
                        fingerprint,
                        Convert.ToBoolean(panelnode.Attributes["activerefresh"].Value));

                    logger.Debug("Created Panel object adding Areas, Devices and Internal programs");
                    // Internal programs are added before the areas and their devices.
                    GetInternalPrograms(panelnode, opcpanel);
                    GetAreas(panelnode, opcpanel);
                    opcpanels.Add(opcpanel);
                }
            }
            else
            {
                logger.Error("Found no panels in Startparameters.xml file");
            }
            return opcpanels;
        }

        public void Dispose()
        {
            // Clears the static document for every instance, not just this one.
            doc = null;
        }

        // This method adds internal programs from Start Parameters File to panel
        private void GetInternalPrograms(XmlNode panelNode, Panel panel)
        {
            logger.DebugFormat("Retrieving Internal Programs for panel {0}", panel.Siid);

            XmlNodeList internalProgramListe = panelNode.SelectNodes("internalprograms/internalprogram");

            if (internalProgramListe != null)
            {
                logger.DebugFormat("Found {0} internal programs in panel {1}", internalProgramListe.Count, panel.Siid);

                foreach (XmlNode internalProgramNode in internalProgramListe)
                {
                    string siid = internalProgramNode.Attributes["name"].Value;
                    int number = Convert.ToInt32(internalProgramNode.Attributes["number"].Value);
                    XmlAttribute refreshAtt = internalProgramNode.Attributes["refreshtime"];
                    // The refresh time is kept only when the panel uses active refresh; for
                    // example, activerefresh="false" with refreshtime="30" gives 0.
                    int area_refreshtime = (panel.ActiveRefresh && (refreshAtt != null)) ? Convert.ToInt32(refreshAtt.Value) : 0;
                    panel.AddInternalProgram(siid, siid, number, ReadyToArmStateType.Unknown, area_refreshtime);
                }
            }
        }

        // This method converts string to SystemDeviceType
        private static SystemDeviceType GetSystemDeviceType(XmlNode xmlNode)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException for an unknown name; a
            // numeric string is accepted even if it matches no defined member.
            return (SystemDeviceType)Enum.Parse(typeof(SystemDeviceType), xmlNode.Attributes["type"].Value);
        }

        // This method converts string to OutputType
        private static OutputType GetOutputType(XmlNode xmlNode)
        {
            return (OutputType)Enum.Parse(typeof(OutputType), xmlNode.Attributes["type"].Value);
        }

        // This method loads all Areas from Start Parameters File
        private void GetAreas(XmlNode panelNode, Panel panel)
        {
            logger.DebugFormat("Retrieving areas for panel {0}", panel.Siid);

            XmlNodeList areasListe = panelNode.SelectNodes("areas/area");

            if (areasListe != null)
            {
                logger.DebugFormat("Found {0} areas for panel {1}", areasListe.Count, panel.Siid);

                foreach (XmlNode areaNode in areasListe)
                {
                    string areaSiid = areaNode.Attributes["siid"].Value;
                    string areaName = areaNode.Attributes["name"].Value;

                    // select all children 
                    XmlNodeList devicesListe = areaNode.SelectNodes("devices/*");

                    List<string> pointList = new List<string>();
                    List<string> outputList = new List<string>();
                    List<MapDevice> childDevs = new List<MapDevice>();

                    if (devicesListe != null)
                    {
                        foreach (XmlNode deviceNode in devicesListe)
                        {
                            string deviceSiid = deviceNode.Attributes["siid"].Value;
                            string deviceName = deviceNode.Attributes["name"].Value;
                            // The internalprogbitmask value is held in refreshtime and passed as
                            // the fourth argument to each Add call; the real refresh time is read
                            // separately below.
                            int refreshtime = Convert.ToInt32(deviceNode.Attributes["internalprogbitmask"].Value);

                            XmlAttribute refreshAtt = deviceNode.Attributes["refreshtime"];
                            // Unlike internal programs, a device's refresh time does not depend on
                            // the panel's active-refresh flag.
                            int dev_refreshtime = (refreshAtt != null) ? Convert.ToInt32(refreshAtt.Value) : 0;

                            // An element that is not systemdevice, point or output creates no
                            // device, but its siid still reaches pointList below.
                            switch (deviceNode.Name)
                            {
                                case "systemdevice":
                                    SystemDeviceType deviceType = GetSystemDeviceType(deviceNode);

                                    // For example, with IgnoreSensibleDevices true, a systemdevice
                                    // of type Area_ReadyToSet breaks out of the switch, so no
                                    // device is created for it.
                                    if ((deviceType == SystemDeviceType.Area_ArmState
                                        || deviceType == SystemDeviceType.Area_ReadyToSet)
                                        && ignoreSensibleDevices)
                                        break;

                                    childDevs.Add(panel.AddSystemDevice(deviceName, deviceSiid, deviceType, refreshtime, dev_refreshtime));
                                    break;

                                case "point":
                                    PointType pointType = GetPointType(deviceNode);
                                    childDevs.Add(panel.AddPoint(deviceName, deviceSiid, pointType, refreshtime, dev_refreshtime));
                                    break;

                                case "output":
                                    OutputType outputType = GetOutputType(deviceNode);
                                    childDevs.Add(panel.AddOutput(deviceName, deviceSiid, outputType, refreshtime, dev_refreshtime));
                                    break;
                            }

                            // Every device siid is added here, including outputs and skipped
                            // sensible devices, while outputList stays empty.
                            pointList.Add(deviceSiid);
                        }

                        logger.DebugFormat("Found {0} child devices for area {1}", childDevs.Count, areaSiid);

                        XmlAttribute areaRefreshAtt = areaNode.Attributes["refreshtime"];
                        int area_refreshtime = (areaRefreshAtt != null) ? Convert.ToInt32(areaRefreshAtt.Value) : 0;
                        // The area is registered only after its whole device loop, using the siids
                        // gathered there.
                        panel.AddArea(areaName, areaSiid, ReadyToArmStateType.Unknown, area_refreshtime, pointList, outputList);
                        // The area just added is fetched again by its siid so the devices created
                        // above become its children.
                        panel.GetAreaBySiid(areaSiid).ChildDevices.AddRange(childDevs);
                    }
                }
            }
        }

        // This method converts string to PointType
        private static PointType GetPointType(XmlNode xmlNode)
        {
            return (PointType)Enum.Parse(typeof(PointType), xmlNode.Attributes["type"].Value);
        }

        #endregion
    }
}
