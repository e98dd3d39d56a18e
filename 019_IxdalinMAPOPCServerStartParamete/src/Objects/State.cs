namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects
{
    /// <summary>
    ///     A state of the start-parameters file (states/state or readytoarmstates/readytoarmstate): its name and number.
    /// </summary>
    public class State
    {
        public string Name { get; set; }

        public int Value { get; set; }
    }
}
