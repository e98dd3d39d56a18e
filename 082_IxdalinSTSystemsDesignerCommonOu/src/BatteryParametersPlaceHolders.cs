/*
 * Holds the bracketed text tokens for a battery parameters report: a label token and a
 * single-value token for the project name and the generation date, then a header token and a
 * values token for each of eleven columns. All members are const, so C# copies their strings into
 * every assembly that reads them at compile time, and changing a string means rebuilding those
 * assemblies as well.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public static class BatteryParametersPlaceHolders
    {
        /// <summary>
        /// These four project and date strings are identical to the ones in
        /// LoopParametersPlaceHolders and PanelParametersPlaceHolders, so the three classes cannot
        /// be told apart by these values.
        /// </summary>
        public const string ProjectName = "[ProjectName]";
        public const string ProjectNameValue = "[ProjectName_Value]";
        public const string GenerationDate = "[GenerationDate]";
        public const string GenerationDateValue = "[GenerationDate_Value]";
        /// <summary>
        /// Each header token pairs with the values token of the same stem below; the PanelName,
        /// StandbyCurrent and AlarmCurrent strings match LoopParametersPlaceHolders exactly.
        /// </summary>
        public const string PanelNameHeader = "[PanelName_Header]";
        public const string BatterySizeHeader = "[BatterySize_Header]";
        public const string BatteryCapacityHeader = "[BatteryCapacity_Header]";
        public const string StandbyTimeHeader = "[StandbyTime_Header]";
        public const string AlarmTimeHeader = "[AlarmTime_Header]";
        public const string StandbyCurrentHeader = "[StandbyCurrent_Header]";
        public const string AlarmCurrentHeader = "[AlarmCurrent_Header]";
        public const string BatteriesRequiredHeader = "[BatteriesRequired_Header]";
        public const string BatteryControllerModulesRequiredHeader = "[BatteryControllerModulesRequired_Header]";
        public const string ConnectedLoadHeader = "[ConnectedLoad_Header]";
        public const string PowerDissipationHeader = "[PowerDissipation_Header]";

        /// <summary>
        /// Values tokens end in the plural _Values, unlike the single _Value used for the project
        /// name and date above.
        /// </summary>
        public const string PanelNameValues = "[PanelName_Values]";
        public const string BatterySizeValues = "[BatterySize_Values]";
        public const string BatteryCapacityValues = "[BatteryCapacity_Values]";
        public const string StandbyTimeValues = "[StandbyTime_Values]";
        public const string AlarmTimeValues = "[AlarmTime_Values]";
        public const string StandbyCurrentValues = "[StandbyCurrent_Values]";
        public const string AlarmCurrentValues = "[AlarmCurrent_Values]";
        public const string BatteriesRequiredValues = "[BatteriesRequired_Values]";
        public const string BatteryControllerModulesRequiredValues = "[BatteryControllerModulesRequired_Values]";
        public const string ConnectedLoadValues = "[ConnectedLoad_Values]";
        public const string PowerDissipationValues = "[PowerDissipation_Values]";
    }
}
