/*
 * Holds the bracketed text tokens for a loop parameters report: a label token and a single-value
 * token for the project name and the generation date, then a header token and a values token for
 * each of fourteen columns. All members are const, so C# copies their strings into every assembly
 * that reads them at compile time, and any change to a string needs those assemblies rebuilt too.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public static class LoopParametersPlaceHolders
    {
        /// <summary>
        /// These project and date strings are identical to those in the battery and panel
        /// placeholder classes.
        /// </summary>
        public const string ProjectName = "[ProjectName]";
        public const string ProjectNameValue = "[ProjectName_Value]";
        public const string GenerationDate = "[GenerationDate]";
        public const string GenerationDateValue = "[GenerationDate_Value]";
        /// <summary>
        /// The PanelName, StandbyCurrent and AlarmCurrent strings match
        /// BatteryParametersPlaceHolders exactly, while the three Aux tokens appear in neither of
        /// the other two placeholder classes.
        /// </summary>
        public const string PanelNameHeader = "[PanelName_Header]";
        public const string LoopNameHeader = "[LoopName_Header]";
        public const string TypeHeader = "[Type_Header]";
        public const string BufferInHeader = "[BufferIn_Header]";
        public const string CableSpecificationHeader = "[CableSpecification_Header]";
        public const string LoopCableResistanceHeader = "[LoopCableResistance_Header]";
        public const string LoopElementsHeader = "[LoopElements_Header]";
        public const string StandbyCurrentHeader = "[StandbyCurrent_Header]";
        public const string AlarmCurrentHeader = "[AlarmCurrent_Header]";
        public const string AuxAlarmCurrentHeader = "[AuxAlarmCurrent_Header]";
        public const string AuxInrushCurrentHeader = "[AuxInrushCurrent_Header]";
        public const string AuxStandbyCurrentHeader = "[AuxStandbyCurrent_Header]";
        public const string LoopCableLengthHeader = "[LoopCableLength_Header]";
        public const string VoltageDropHeader = "[VoltageDrop_Header]";

        /// <summary>
        /// Each values token shares its stem with a header above, in the same order; for example,
        /// [LoopName_Header] pairs with [LoopName_Values].
        /// </summary>
        public const string PanelNameValues = "[PanelName_Values]";
        public const string LoopNameValues = "[LoopName_Values]";
        public const string TypeValues = "[Type_Values]";
        public const string BufferInValues = "[BufferIn_Values]";
        public const string CableSpecificationValues = "[CableSpecification_Values]";
        public const string LoopCableResistanceValues = "[LoopCableResistance_Values]";
        public const string LoopElementsValues = "[LoopElements_Values]";
        public const string StandbyCurrentValues = "[StandbyCurrent_Values]";
        public const string AlarmCurrentValues = "[AlarmCurrent_Values]";
        public const string AuxAlarmCurrentValues = "[AuxAlarmCurrent_Values]";
        public const string AuxInrushCurrentValues = "[AuxInrushCurrent_Values]";
        public const string AuxStandbyCurrentValues = "[AuxStandbyCurrent_Values]";
        public const string LoopCableLengthValues = "[LoopCableLength_Values]";
        public const string VoltageDropValues = "[VoltageDrop_Values]";
    }
}
