/*
 * Document entry pairing a display name with a link, both settable strings.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class NodeDocumentItem
    {
        public string DocumentName { get; set; }
        public string DocumentLink { get; set; }
    }
}
