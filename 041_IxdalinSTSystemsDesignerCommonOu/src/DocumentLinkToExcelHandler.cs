/*
 * Looks up a node's document by name and returns its complete URL for an Excel cell, or "--" when
 * no link is found. The default document is checked first and the document list is searched only
 * if that does not match.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.PIM;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI;

#nullable enable
public static class DocumentLinkToExcelHandler
{
  public static string GetDocumentLink(BomEntry item, string documentToGet)
  {
    NodeDocumentsList? nodeDocuments = item.Node.RuntimeContext.InfoService.GetInfoProvider(item.Node).GetNodeDocuments(item.Node);
    string? documentLink = (string?) null;
    if (nodeDocuments != null)
    {
      if (nodeDocuments.DefaultDocument.DocumentName != null && nodeDocuments.DefaultDocument.DocumentName == documentToGet)
        documentLink = nodeDocuments.DefaultDocument.DocumentLink;
      if (documentLink == null && nodeDocuments.ListOfDocuments?.Count > 0)
      {
        // The loop does not stop at a match, so when several list entries share the name, the last
        // one's link is used.
        foreach (NodeDocumentItem listOfDocument in nodeDocuments.ListOfDocuments)
        {
          if (listOfDocument.DocumentName == documentToGet)
            documentLink = listOfDocument.DocumentLink;
        }
      }
      if (string.IsNullOrEmpty(documentLink))
        return "--";
    }
    else
      return "--";
    // An empty link returns "--" above; the URL lookup can still yield null, which also gives
    // "--".
    return ResourceServiceProvider.GetCompleteUrl(documentLink) ?? "--";
  }
}
