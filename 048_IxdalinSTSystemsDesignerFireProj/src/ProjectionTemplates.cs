/*
 * Holds the four string identifiers used as template Ids and as localization keys for their names.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class ProjectionTemplates
    {
        public const string PanelParameters = "PanelParameters";
        public const string BatteryParameters = "BatteryParameters";
        public const string LoopParameters = "LoopParameters";
        public const string AuxPowerSources = "AuxPowerSources";
    }
}
