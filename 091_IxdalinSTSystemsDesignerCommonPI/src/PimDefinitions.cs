/*
 * Collects the string and character constants shared by the PIM code in one place. The first group
 * names product properties and the second names auxiliary power supply sources. The rest give a
 * separator character, the relative folder of the PIM model resources and the default language
 * code.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.PIM
{
    public class PimDefinitions
    {
        /// <summary>
        /// Each constant is a compile-time const, so its value is baked into every assembly that
        /// references it. Changing a string therefore takes effect elsewhere only after those
        /// assemblies are rebuilt, and changing the spelling changes the key that callers compare
        /// against.
        /// </summary>
        public const string MinCurrentConsumption = @"MinCurrConsum";
        public const string MaxCurrentConsumption = @"MaxCurrConsum";
        public const string MinAuxCurrent = @"MinAuxCurr";
        public const string MaxAuxCurrent = @"MaxAuxCurr";
        public const string MinCurrConsConvLine = @"MinCurrConsConvLine";
        public const string MaxCurrConsConvLine = @"MaxCurrConsConvLine";
        public const string MinCurrConsNAC = @"MinCurrConsNAC";
        public const string MaxCurrConsNAC = @"MaxCurrConsNAC";
        public const string MinCurrConsRail = @"MinCurrConsRail";
        public const string MaxCurrConsRail = @"MaxCurrConsRail";
        public const string MinLSNCurrCons = @"MinLSNCurrCons";
        public const string MaxLSNCurrCons = @"MaxLSNCurrCons";
        public const string InrushCurr = @"InrushCurr";
        public const string PowerDissi = @"PowerDissi";
        public const string MaxOperVolt = @"MaxOperVolt";
        public const string MinOperVolt = @"MinOperVolt";
        public const string MaxOutVolt = @"MaxOutVolt";
        public const string MinOutVolt = @"MinOutVolt";
        public const string MinLoadRes = @"MinLoadRes";
        public const string Vepos = @"Vepos";
        public const string AssetKey = @"AssetKey";
        public const string SuppTypeAuxPowerSupplySource = @"SuppTypeAuxPowerSupplySource";
        public const string SAPNumber = @"SAPNumber";
        public const string SAPMatDescription = @"SAPMatDescription";
        public const string DataSheetUrl = @"DataSheetUrl";
        public const string InstallationManualUrl = @"InstallationManualUrl";
        public const string InstallationNoteUrl = @"InstallationNoteUrl";
        public const string QuickInstallationGuideUrl = @"QuickInstallationGuideUrl";
        public const string OperationManualUrl = @"OperationManualUrl";
        public const string QuickUserGuideUrl = @"QuickUserGuideUrl";
        public const string BrochureUrl = @"BrochureUrl";
        public const string BimFileUrl = @"BimFileUrl";
        public const string CadResourceUrl = @"CadResourceUrl";
        public const string NumberOfPossibleElementsTransmissionPath = @"NumberOfPossibleElementsTransmissionPath";
        public const string AvailabilityStatus = @"AvailabilityStatus";

        /// <summary>
        /// These identifiers name auxiliary power sources. Some read like product codes and others
        /// like short tags, and each is used exactly as spelled.
        /// </summary>
        public const string AuxPowerTTY = @"FMF-ADP-TTY";
        public const string AuxPowerENO = @"ENO";
        public const string AuxPower4CON = @"FLM-420-4-CON";
        public const string AuxPowerLSN = @"LSN";
        public const string AuxPowerCZM = @"CZM";
        public const string AuxPowerFPP = @"FPP";
        public const string AuxPowerFPP3000 = @"FPP-3000";
        public const string AuxPowerBCM = @"BCM";
        public const string AuxPowerRail = @"Rail";

        /// <summary>
        /// This is a char rather than a string, so it fits overloads that take a single character.
        /// </summary>
        public const char SequenceSeparator = ';';

        public const string Status = @"Status";

        /// <summary>
        /// A relative Windows-style path with backslashes and a trailing separator. It is resolved
        /// against whatever base directory the caller combines it with, and a file name can be
        /// appended directly.
        /// </summary>
        public const string PimModelFolder = @"..\Resources\PIM\";
        /// <summary>
        /// A two-letter language code.
        /// </summary>
        public const string DefaultLanguageCode = @"en";
    }
}
