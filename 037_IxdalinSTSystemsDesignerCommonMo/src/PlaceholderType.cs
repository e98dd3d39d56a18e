/*
 * Placeholder positions: first child of a node, before a node, or after a node.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public enum PlaceholderType
    {
        FirstChild,
        BeforeNode,
        AfterNode
    }
}
