using System.Collections.Generic;
using System.Xml;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Utilities
{
    /// <summary>
    ///     Writes mapopc/states and mapopc/readytoarmstates (name and number of each state) into the document.
    /// </summary>
    public class StatesXmlCreator
    {
        public void CreateStatesXml(List<State> states, List<State> ready2ArmStates, XmlDocument doc)
        {
            if (states != null)
            {
                Write(XmlSection.Empty(doc, "states"), "state", states);
            }

            if (ready2ArmStates != null)
            {
                Write(XmlSection.Empty(doc, "readytoarmstates"), "readytoarmstate", ready2ArmStates);
            }
        }

        private static void Write(XmlNode section, string elementName, IEnumerable<State> states)
        {
            foreach (var state in states)
            {
                XmlSection.Add(section, elementName, "name", state.Name, "value", state.Value.ToString());
            }
        }
    }
}
