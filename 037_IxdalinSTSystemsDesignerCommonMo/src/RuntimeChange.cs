namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// One recorded change of the runtime model; undo observers revert or replay it.
    /// </summary>
    public abstract class RuntimeChange
    {
        protected RuntimeChange(Node node)
        {
            Node = node;
        }

        /// <summary>
        /// Gets the node the change was made on.
        /// </summary>
        public Node Node { get; }
    }
}
