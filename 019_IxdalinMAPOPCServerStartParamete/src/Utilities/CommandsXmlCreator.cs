using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Utilities
{
    /// <summary>
    ///     Writes mapopc/commands: one element per command type (panel, area, point, output ...) holding its commands and
    ///     their parameters. A command without a name keeps its type element, empty.
    /// </summary>
    public class CommandsXmlCreator
    {
        public void CreateCommandsXml(List<Command> commands, XmlDocument doc)
        {
            var section = XmlSection.Empty(doc, "commands");
            foreach (var commandType in commands.Where(command => !string.IsNullOrEmpty(command.CommandType)).GroupBy(command => command.CommandType))
            {
                var typeElement = XmlSection.Add(section, commandType.Key);
                foreach (var command in commandType.Where(command => !string.IsNullOrEmpty(command.Name)))
                {
                    var commandElement = XmlSection.Add(
                        typeElement, "command", "name", command.Name, "displayname", command.DisplayName ?? string.Empty, "description", command.Description ?? string.Empty);
                    if (command.Parameters != null && command.Parameters.Count > 0)
                    {
                        var parametersElement = XmlSection.Add(commandElement, "parameters");
                        foreach (var parameter in command.Parameters)
                        {
                            XmlSection.Add(
                                parametersElement, "parameter", "name", parameter.Name, "displayname", parameter.DisplayName, "description", parameter.Description, "valuetype", parameter.ValueType);
                        }
                    }
                }
            }
        }
    }
}
