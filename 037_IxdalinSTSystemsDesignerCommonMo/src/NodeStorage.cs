namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// A saved node: its id in the storage, its product, count, connections and property values,
    /// and the messages storage validators left for it when the model was loaded.
    /// </summary>
    public class NodeStorage
    {
        public int NodeId { get; set; }

        public int ProductId { get; set; }

        public int Count { get; set; }

        public ConnectionStorage[] Connections { get; set; } = new ConnectionStorage[0];

        public PropertyBagStorage PropertyBagStorage { get; set; } = new PropertyBagStorage();

        public HashSet<NodeStorageError> Errors { get; set; } = new HashSet<NodeStorageError>();
    }
}
