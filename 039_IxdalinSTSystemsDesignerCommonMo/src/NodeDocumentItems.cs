namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    /// <summary>
    /// The document links a product can have (the names the info provider gives a node's
    /// documents); AllDocuments stands for the list of all of them.
    /// </summary>
    public enum NodeDocumentItems
    {
        DataSheetUrl,
        InstallationManualUrl,
        InstallationNoteUrl,
        QuickInstallationGuideUrl,
        OperationManualUrl,
        QuickUserGuideUrl,
        BrochureUrl,
        BimFileUrl,
        AllDocuments
    }
}
