namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A node was connected to (Connect) or disconnected from a remote node through an interface.
    /// </summary>
    public class RuntimeChangeConnection : RuntimeChange
    {
        public RuntimeChangeConnection(Node node, bool connect, InterfaceInfo interfaceInfo, Node remoteNode, int positionInHost = -1, bool loaded = false)
            : base(node)
        {
            Connect = connect;
            Interface = interfaceInfo;
            RemoteNode = remoteNode;
            PositionInHost = positionInHost;
            Loading = loaded;
            NodeCount = node.Count;
        }

        public bool Connect { get; }

        public InterfaceInfo Interface { get; }

        public Node RemoteNode { get; }

        /// <summary>
        /// Gets the index of the node in the remote node's connection list (-1: unknown).
        /// </summary>
        public int PositionInHost { get; }

        /// <summary>
        /// Gets a value indicating whether the connection was reported while loading a model.
        /// </summary>
        public bool Loading { get; }

        public int NodeCount { get; }
    }
}
