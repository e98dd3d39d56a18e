using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Enums;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Utilities
{
    /// <summary>
    ///     Writes mapopc/panels: each panel's attributes, and its internal programs, areas and devices taken from the panel
    ///     configuration file ld_all_cfg_001.xml in the panel's config directory. That file holds, under its root element,
    ///     internalprograms/internalprogram (name, number) and areas/area (siid, name) with devices/point|output|systemdevice
    ///     (siid, name, type). A device the OPC server cannot create (another element, no siid or name, a type that is no
    ///     PointType, OutputType or SystemDeviceType) is left out and listed in ProblemDevices.
    /// </summary>
    public class PanelXmlCreator
    {
        private const string PanelConfigFile = "ld_all_cfg_001.xml";

        /// <summary>
        ///     The "use tree view" setting at the time of the save. The file layout is the same either way: the OPC server
        ///     builds its tree or flat item structure from the same areas/devices.
        /// </summary>
        private readonly bool useTreeView;

        public PanelXmlCreator(bool useTreeView)
        {
            this.useTreeView = useTreeView;
            ProblemDevices = new List<string>();
        }

        public List<string> ProblemDevices { get; private set; }

        public void CreatePanelsXml(List<Panel> panels, XmlDocument doc)
        {
            var section = XmlSection.Empty(doc, "panels");
            foreach (var panel in panels)
            {
                var panelElement = XmlSection.Add(
                    section,
                    "panel",
                    "name", panel.Name,
                    "ipaddress", panel.IPAddress,
                    "username", panel.UserName,
                    "password", panel.Password,
                    "realtimeport", panel.RealtimePort.ToString(),
                    "userdatabaseport", panel.UserdatabasePort.ToString(),
                    "serialno", panel.SerialNo ?? string.Empty,
                    "configdir", panel.ConfigDir,
                    "fingerprint", panel.FingerPrint ?? string.Empty,
                    "activerefresh", panel.ActiveRefresh.ToString());

                var config = new XmlDocument();
                config.Load(Path.Combine(panel.ConfigDir, PanelConfigFile));
                AddInternalPrograms(panelElement, config);
                AddAreas(panel, panelElement, config);
            }
        }

        private static void AddInternalPrograms(XmlNode panelElement, XmlDocument config)
        {
            var programs = config.SelectNodes("/*/internalprograms/internalprogram");
            if (programs.Count == 0)
            {
                return;
            }

            var programsElement = XmlSection.Add(panelElement, "internalprograms");
            foreach (XmlNode program in programs)
            {
                var element = XmlSection.Add(programsElement, "internalprogram", "name", Attribute(program, "name"), "number", Attribute(program, "number"));
                CopyRefreshTime(program, element);
            }
        }

        private void AddAreas(Panel panel, XmlNode panelElement, XmlDocument config)
        {
            var areasElement = XmlSection.Add(panelElement, "areas");
            foreach (XmlNode area in config.SelectNodes("/*/areas/area"))
            {
                var areaName = Attribute(area, "name");
                var areaElement = XmlSection.Add(areasElement, "area", "siid", Attribute(area, "siid"), "name", areaName);
                CopyRefreshTime(area, areaElement);
                var devicesElement = XmlSection.Add(areaElement, "devices");
                foreach (XmlNode device in area.SelectNodes("devices/*"))
                {
                    var siid = Attribute(device, "siid");
                    var name = Attribute(device, "name");
                    var type = Attribute(device, "type");
                    var problem = GetProblem(device.Name, siid, name, type);
                    if (problem != null)
                    {
                        ProblemDevices.Add(string.Format("{0} / {1}: {2} '{3}' ({4}): {5}", panel.Name, areaName, device.Name, name, siid, problem));
                        continue;
                    }

                    var bitmask = Attribute(device, "internalprogbitmask");
                    var element = XmlSection.Add(
                        devicesElement, device.Name, "siid", siid, "name", name, "type", type, "internalprogbitmask", string.IsNullOrEmpty(bitmask) ? "0" : bitmask);
                    CopyRefreshTime(device, element);
                }
            }
        }

        private static string GetProblem(string kind, string siid, string name, string type)
        {
            if (string.IsNullOrEmpty(siid) || string.IsNullOrEmpty(name))
            {
                return "siid or name missing";
            }

            Type enumType;
            switch (kind)
            {
                case "point":
                    enumType = typeof(PointType);
                    break;
                case "output":
                    enumType = typeof(OutputType);
                    break;
                case "systemdevice":
                    enumType = typeof(SystemDeviceType);
                    break;
                default:
                    return "unknown device kind";
            }

            return type != null && Enum.IsDefined(enumType, type) ? null : string.Format("unknown type '{0}'", type);
        }

        private static void CopyRefreshTime(XmlNode source, XmlElement target)
        {
            var refreshTime = Attribute(source, "refreshtime");
            if (refreshTime != null)
            {
                target.SetAttribute("refreshtime", refreshTime);
            }
        }

        private static string Attribute(XmlNode node, string name)
        {
            var attribute = node.Attributes[name];
            return attribute == null ? null : attribute.Value;
        }
    }
}
