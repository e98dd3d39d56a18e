 /*
  * Holds the default list of document types offered for export, one entry per document link
  * property, named through nameof so the strings follow renames. The flag is true for every entry
  * except the BIM file, and AllDocuments is not in the list.
  */
 using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    public class DefaultDocumentTypesToExport
    {
       public static readonly List<BomDocumentToExport> ListOfDocumentTypes = new List<BomDocumentToExport>
            {
                new BomDocumentToExport(nameof(NodeDocumentItems.DataSheetUrl), true),
                new BomDocumentToExport(nameof(NodeDocumentItems.InstallationManualUrl), true),
                new BomDocumentToExport(nameof(NodeDocumentItems.InstallationNoteUrl), true),
                new BomDocumentToExport(nameof(NodeDocumentItems.QuickInstallationGuideUrl), true),
                new BomDocumentToExport(nameof(NodeDocumentItems.OperationManualUrl), true),
                new BomDocumentToExport(nameof(NodeDocumentItems.QuickUserGuideUrl), true),
                new BomDocumentToExport(nameof(NodeDocumentItems.BrochureUrl), true),
                new BomDocumentToExport(nameof(NodeDocumentItems.BimFileUrl), false)
            };
    }
}
