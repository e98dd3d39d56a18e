using System.Collections.Generic;
using System.Xml;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Utilities
{
    /// <summary>
    ///     Writes mapopc/settings (name and value of each setting) into the document.
    /// </summary>
    public class SettingsXmlCreator
    {
        public void CreateSettingsXml(List<Setting> settings, XmlDocument doc)
        {
            if (settings == null)
            {
                return;
            }

            var section = XmlSection.Empty(doc, "settings");
            foreach (var setting in settings)
            {
                XmlSection.Add(section, "setting", "name", setting.Name, "value", setting.Value);
            }
        }
    }
}
