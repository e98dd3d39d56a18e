/*
 * Defines the fixed bracketed marker strings for a bill-of-materials template: header markers,
 * value markers, tender-text markers, SAP number and description markers, and document-URL
 * markers. Most come in pairs, a "_Header" form and a "_Values" form for the same column. Because
 * every member is a const string, the values are compiled into any code that references them, so
 * changing one also means rebuilding those callers.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI;

public static class BomTemplatePlaceHolders
{
    public const string ProjectName = "[ProjectName]";
    public const string GenerationDate = "[GenerationDate]";
    public const string TableHeader = "[Table_Header]";
    /// <summary>
    /// Composite format string, not a literal marker: string.Format(GroupLevelHeader, 2) yields
    /// "[GroupLevel2_Header]", one marker per group level.
    /// </summary>
    public const string GroupLevelHeader = "[GroupLevel{0}_Header]";
    public const string CtnHeader = "[CTN_Header]";
    public const string ProductDescriptionHeader = "[ProductDescription_Header]";
    public const string QuantityHeader = "[Quantity_Header]";

    public const string ProjectNameValue = "[ProjectName_Value]";
    public const string GenerationDateValue = "[GenerationDate_Value]";
    /// <summary>
    /// Formatted the same way as the header, so group level 3 gives "[GroupLevel3_Values]".
    /// </summary>
    public const string GroupLevelValues = "[GroupLevel{0}_Values]";
    /// <summary>
    /// Also takes the group level number through {0}, for example "[GroupLevel1_Index]".
    /// </summary>
    public const string GroupLevelIndex = "[GroupLevel{0}_Index]";
    public const string CTNValues = "[CTN_Values]";
    public const string ProductDescriptionValues = "[ProductDescription_Values]";
    public const string QuantityValues = "[Quantity_Values]";
    /// <summary>
    /// Plain marker with no {0} slot, unlike the group-level index above it.
    /// </summary>
    public const string ItemIndex = "[ItemIndex]";
    
    public const string TenderText = "[ProductTenderText]";
    public const string TenderTextSubheading = "[ProductTenderTextSubheading]";
    public const string TenderTextComment = "[ProductTenderTextComment]";

    public const string SAPNumberHeader = "[SAPNumber_Header]";
    public const string SAPMatDescriptionHeader = "[SAPMatDescription_Header]";
    public const string SAPNumberValues = "[SAPNumber_Values]";
    public const string SAPMatDescriptionValues = "[SAPMatDescription_Values]";

    /// <summary>
    /// Unlike its neighbours, this marker is lower-case and has no "_Header" or "_Values" suffix.
    /// </summary>
    public const string ProductSpecifications = "[product_specifications]";
    public const string DataSheetUrlHeader = "[DataSheetUrl_Header]";
    public const string InstallationManualUrlHeader = "[InstallationManualUrl_Header]";
    public const string InstallationNoteUrlHeader = "[InstallationNoteUrl_Header]";
    public const string QuickInstallationGuideUrlHeader = "[QuickInstallationGuideUrl_Header]";
    public const string OperationManualUrlHeader = "[OperationManualUrl_Header]";
    public const string QuickUserGuideUrlHeader = "[QuickUserGuideUrl_Header]";
    public const string BrochureUrlHeader = "[BrochureUrl_Header]";
    public const string BimFileUrlHeader = "[BimFileUrl_Header]";
    
    public const string DataSheetUrlValues = "[DataSheetUrl_Values]";
    public const string InstallationManualUrlValues = "[InstallationManualUrl_Values]";
    public const string InstallationNoteUrlValues = "[InstallationNoteUrl_Values]";
    public const string QuickInstallationGuideUrlValues = "[QuickInstallationGuideUrl_Values]";
    public const string OperationManualUrlValues = "[OperationManualUrl_Values]";
    public const string QuickUserGuideUrlValues = "[QuickUserGuideUrl_Values]";
    public const string BrochureUrlValues = "[BrochureUrl_Values]";
    public const string BimFileUrlValues = "[BimFileUrl_Values]";
}
