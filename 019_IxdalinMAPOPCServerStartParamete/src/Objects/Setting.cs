namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects
{
    /// <summary>
    ///     A setting of the start-parameters file (settings/setting): its name and value.
    /// </summary>
    public class Setting
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
