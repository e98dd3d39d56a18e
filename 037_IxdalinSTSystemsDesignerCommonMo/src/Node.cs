namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// One instance of a product in the runtime model: its count, its property values and its
    /// connections to other nodes, one per interface of the product.
    /// </summary>
    public class Node
    {
        private readonly Dictionary<int, Connection> _connections;

        public Node(ProductInfo productInfo, int count, IRuntimeContext runtimeContext, int id)
        {
            ProductInfo = productInfo;
            Count = count;
            RuntimeContext = runtimeContext;
            DebugId = id;
            PropertyBag = new PropertyBag(this);
            Errors = new NodeErrors(this);
            _connections = (productInfo?.Interfaces ?? new Dictionary<int, InterfaceInfo>())
                .ToDictionary(s => s.Key, s => new Connection(s.Value));
        }

        public ProductInfo ProductInfo { get; }

        /// <summary>
        /// Gets or sets how many pieces of the product this node stands for.
        /// </summary>
        public int Count { get; set; }

        public IRuntimeContext RuntimeContext { get; }

        /// <summary>
        /// Gets the id the node was created with (unique in its runtime, kept in the storage).
        /// </summary>
        public int DebugId { get; }

        public PropertyBag PropertyBag { get; }

        public NodeErrors Errors { get; }

        /// <summary>
        /// Gets the connections, keyed by interface id.
        /// </summary>
        public IReadOnlyDictionary<int, Connection> Connections => _connections;

        /// <summary>
        /// Gets or sets a value indicating whether the node hangs in the tree under the root.
        /// </summary>
        public bool IsRooted { get; set; }

        /// <summary>
        /// Gets or sets the node that gives context to this node while it is not connected.
        /// </summary>
        public Node TemporaryParent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the node is created by a calculation (and not saved).
        /// </summary>
        public bool CalculatedNode { get; set; }

        /// <summary>
        /// Gets the nodes connected through the interface with the given name.
        /// </summary>
        public ObservableCollection<Node> this[string interfaceName]
        {
            get
            {
                return _connections.Values.First(c => c.InterfaceInfo.Model.Name == interfaceName).Nodes;
            }
        }

        public override string ToString()
        {
            return ProductInfo + " #" + DebugId;
        }
    }
}
