/*
 * Declares selection of a node, with an optional interface name and a nullable placeholder
 * position. It also declares replacing a selected node, expanding its parents and moving the
 * selection down.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface ISelectionManager
    {
        RuntimeChangeSelectionState State { get; }

        void SetSelected(Node node, string interfaceName = null, PlaceholderType? placeholder = null);
        void Replace(Node oldNode, Node newNode, SearchContext context);

        void ExpandParents(Node node);

        void MoveSelectionDown(Node node);
    }
}
