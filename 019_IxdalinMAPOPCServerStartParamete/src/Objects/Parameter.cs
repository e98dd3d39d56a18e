namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Objects
{
    /// <summary>
    ///     A parameter of a command (commands/type/command/parameters/parameter).
    /// </summary>
    public class Parameter
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string ValueType { get; set; }
    }
}
