/*
 * Holds the bracketed text tokens for a panel parameters report: a label token and a single-value
 * token for the project name and the generation date, then a header token and a values token for
 * each of eleven columns. All members are const, so C# copies their strings into every assembly
 * that reads them at compile time, and changing a string means rebuilding those assemblies.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public static class PanelParametersPlaceHolders
    {
        /// <summary>
        /// These project and date strings are identical to those in the battery and loop
        /// placeholder classes.
        /// </summary>
        public const string ProjectName = "[ProjectName]";
        public const string ProjectNameValue = "[ProjectName_Value]";
        public const string GenerationDate = "[GenerationDate]";
        public const string GenerationDateValue = "[GenerationDate_Value]";
        /// <summary>
        /// Unlike the battery and loop classes, the panel name column uses the stem Name rather
        /// than PanelName, giving the tokens [Name_Header] and [Name_Values].
        /// </summary>
        public const string NameHeader = "[Name_Header]";
        public const string PanelLanguageHeader = "[PanelLanguage_Header]";
        public const string PanelTypeHeader = "[PanelType_Header]";
        public const string InstallationTypeHeader = "[InstallationType_Header]";
        public const string InstallationParametersHeader = "[InstallationParameters_Header]";
        public const string RedundantPanelHeader = "[RedundantPanel_Header]";
        public const string DetectionPointsHeader = "[DetectionPoints_Header]";
        public const string DetectionPointsForExtensionHeader = "[DetectionPointsForExtension_Header]";
        public const string AddressCardsHeader = "[AddressCards_Header]";
        public const string ModulesConfiguredHeader = "[ModulesConfigured_Header]";
        public const string ModulesForExtensionHeader = "[ModulesForExtension_Header]";

        /// <summary>
        /// Each values token repeats the stem of a header above, in the same order, and ends in
        /// _Values.
        /// </summary>
        public const string NameValues = "[Name_Values]";
        public const string PanelLanguageValues = "[PanelLanguage_Values]";
        public const string PanelTypeValues = "[PanelType_Values]";
        public const string InstallationTypeValues = "[InstallationType_Values]";
        public const string InstallationParametersValues = "[InstallationParameters_Values]";
        public const string RedundantPanelValues = "[RedundantPanel_Values]";
        public const string DetectionPointsValues = "[DetectionPoints_Values]";
        public const string DetectionPointsForExtensionValues = "[DetectionPointsForExtension_Values]";
        public const string AddressCardsValues = "[AddressCards_Values]";
        public const string ModulesConfiguredValues = "[ModulesConfigured_Values]";
        public const string ModulesForExtensionValues = "[ModulesForExtension_Values]";
    }
}
