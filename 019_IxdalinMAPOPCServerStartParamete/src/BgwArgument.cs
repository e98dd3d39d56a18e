using System.Collections.Generic;
using Ixdalin.MAP.Interface;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor
{
    /// <summary>
    ///     What the background save needs: the file and the panels to write.
    /// </summary>
    public class BgwArgument
    {
        public string FileName { get; set; }

        public List<Panel> Panels2Save { get; set; }
    }
}
