namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents the System Information Data Model
    /// </summary>
    public class SystemInfo
    {
        /// <summary>
        /// Plain strings gathered for display or reporting; nothing here checks their format.
        /// </summary>
        public string OperationSystem { get; set; }
        public string PluginVersion { get; set; }
        public string DotNetVersion { get; set; }
        public string AutoCadVersion { get; set; }
    }
}
