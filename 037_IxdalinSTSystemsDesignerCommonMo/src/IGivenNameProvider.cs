namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// To give a (new) name to node added to the tree. This can also be done if an existing node is replaced by another one.
    /// </summary>
    public interface IGivenNameProvider
    {
        /// <summary>
        /// Gets the new name to be given to the node.
        /// </summary>
        /// <param name="node">The node to get the new name for.</param>
        /// <param name="oldNode">The node to be replaced..</param>
        /// <returns>The new name for the node to be added.</returns>
        string GiveName(Node node, Node oldNode = null);
    }
}
