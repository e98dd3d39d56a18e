namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A model error was added to (Add) or removed from a node.
    /// </summary>
    public class RuntimeChangeError : RuntimeChange
    {
        public RuntimeChangeError(Node node, bool add, ErrorEntry error) : base(node)
        {
            Add = add;
            Error = error;
        }

        public bool Add { get; }

        public ErrorEntry Error { get; }
    }
}
