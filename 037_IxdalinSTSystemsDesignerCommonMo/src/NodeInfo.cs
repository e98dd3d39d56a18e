/*
 * Gathers what is shown for a node: icon, photo, title block, documents and an availability status
 * string.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class NodeInfo
    {
        public NodeIconItem Icon { get; set; }

        public NodePhotoItem Photo { get; set; }

        public NodeTitleItem Title { get; set; }

        public NodeDocumentsList Documents { get; set; }

        public string AvailabilityStatus { get; set; }
    }
}
