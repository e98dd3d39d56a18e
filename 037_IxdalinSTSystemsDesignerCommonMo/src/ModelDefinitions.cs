namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Names of product attributes that the common model reads.
    /// </summary>
    public static class ModelDefinitions
    {
        public const string IgnoreBomViewAttribute = "IgnoreBomView";

        public const string LevelVirtualParentAttribute = "LevelVirtualParent";

        public const string PanelAvailabilityAttribute = "PanelAvailability";

        public const string FirmwareAvailabilityAttribute = "FirmwareAvailability";
    }
}
