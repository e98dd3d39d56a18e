namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A node was attached to (Add) or detached from the rooted tree.
    /// </summary>
    public class RuntimeChangeNode : RuntimeChange
    {
        public RuntimeChangeNode(Node node, bool add) : base(node)
        {
            Add = add;
            NodeCount = node.Count;
        }

        public bool Add { get; }

        /// <summary>
        /// Gets the count of the node when the change was made.
        /// </summary>
        public int NodeCount { get; }
    }
}
