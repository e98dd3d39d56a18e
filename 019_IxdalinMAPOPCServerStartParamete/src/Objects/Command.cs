using System.Collections.Generic;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects
{
    /// <summary>
    ///     A command of the start-parameters file; CommandType is the element it stands in (panel, area, point, output ...).
    /// </summary>
    public class Command
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string CommandType { get; set; }

        public List<Parameter> Parameters { get; set; }
    }
}
