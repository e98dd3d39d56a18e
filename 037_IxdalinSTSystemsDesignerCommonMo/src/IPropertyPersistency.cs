/*
 * Declares the per-property operations that turn a node's value into a string and back, copy it
 * from a source node to a target node, and compare it between two nodes. Note that CopyTo takes
 * the source first and the target second.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyPersistency
    {
        string Serialize(Node node, PropertyDefinition definition);

        object Deserialize(Node node, PropertyDefinition definition, string content);

        void CopyTo(Node source, Node target, PropertyDefinition definition);

        bool Equal(Node node1, Node node2, PropertyDefinition definition);
    }
}
