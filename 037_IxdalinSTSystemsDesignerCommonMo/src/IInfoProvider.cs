namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Gives the information shown about a node: icon, photo, title, documents and availability.
    /// </summary>
    public interface IInfoProvider
    {
        NodeIconItem GetIcon(Node node);

        NodePhotoItem GetImage(Node node);

        NodeTitleItem GetTitle(Node node);

        NodeDocumentsList GetNodeDocuments(Node node);

        string GetAvailabilityStatus(Node node);
    }
}
