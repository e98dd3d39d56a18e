/*
 * Converts a tree of runtime nodes to and from a serialized Storage graph, and does the same for a
 * single node's property bag. Saving takes the nodes GetScopedChildrenRecursively returns for the
 * root and drops calculated ones. It numbers the rest from 1, stores each scoped connection as a
 * list of those numbers, and serializes each persistable property through the string serializer.
 * Loading passes the storage through every registered validator in turn and creates one node per
 * stored entry. It then wires connections by number, restores property bags and attaches any
 * stored errors. The byte-array methods wrap the stream methods in a MemoryStream.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class RuntimeModelSerializer : IRuntimeModelSerializer
    {
        IStreamSerializer _serializer;
        public RuntimeModelSerializer(IStreamSerializer serializer, ISerializer stringSerializer, ILogger logger, IEnumerable<Lazy<IStorageValidator>> storageValidators)
        {
            _serializer = serializer;
            _stringSerializer = stringSerializer;
            _logger = logger;
            _storageValidators = storageValidators;  
        }

        #region Implementation of IRuntimeModelSerializer

        public Storage Load(Stream stream)
        {
            return _serializer.Deserialize<Storage>(stream);
        }

        /// <summary>
        /// Returns the first node GetNodes yields; an empty Nodes array makes First throw
        /// InvalidOperationException.
        /// </summary>
        public Node Load(Storage storage, IRuntimeContext context)
        {
            return GetNodes(storage, context).First();
        }

        public void Save(Stream stream, IRuntimeContext context, Node root)
        {
            ArgumentChecker.ThrowIfNullFast(context);

            var helper = context.Helper;
            // Calculated nodes are neither stored nor referenced, because the connection step
            // keeps only targets that are keys of hash.
            var nodeList = helper.GetScopedChildrenRecursively(root).Where(node => !node.CalculatedNode).ToList();
            // count++ runs as ToList enumerates, so NodeIds follow nodeList order: three nodes get
            // 1, 2 and 3.
            int count = 1;
            var list = nodeList.Select(s => new {
                Node = s,
                Storage = new NodeStorage
                {
                    NodeId = count++,
                    ProductId = s.ProductInfo.Id,
					Count = s.Count
                }
            }).ToList();
            // Maps each saved node to its record so connection targets can be turned into NodeIds;
            // a node listed twice would make ToDictionary throw ArgumentException.
            var hash = list.ToDictionary(s => s.Node, s => s.Storage);
            foreach (var element in list)
            {
                // Only connections on scoped interfaces are kept, and within each only targets
                // that were saved, so a connection can be stored with an empty Nodes array.
                element.Storage.Connections = element.Node.Connections.Values.Where(s => helper.IsScoped(s.InterfaceInfo)).Select(s => new {con = s, nodes = s.Nodes.Where(r => hash.ContainsKey(r))}).Select(c => new ConnectionStorage { InterfaceId = c.con.InterfaceInfo.Id, Nodes = c.nodes.Select(nn => hash[nn].NodeId).ToArray() }).ToArray();
                element.Storage.PropertyBagStorage = GetPropertyBagStorage(element.Node);
            }
            var storage = new Storage
            {
                Nodes = list.Select(s => s.Storage).ToArray()
            };
            _serializer.Serialize(stream, storage, false);
        }

        public void SavePropertyBag(Stream stream, Node node)
        {
            var storage = GetPropertyBagStorage(node);
            _serializer.Serialize(stream, storage, false);
        }

        public void DeserializePropertyBag(Stream stream, Node node)
        {
            var storage = _serializer.Deserialize<PropertyBagStorage>(stream);
            LoadPropertyBag(storage, node);
        }

        public byte[] SerializeNode(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            using (var memoryStream = new MemoryStream())
            {
                // The node's own RuntimeContext is used and the node itself is the root passed to
                // Save.
                this.Save(memoryStream, node.RuntimeContext, node);
                // ToArray returns only the bytes written, without the unused part of the buffer.
                return memoryStream.ToArray();
            }
        }

        public Node DeserializeNode(byte[] serializedNode, IRuntimeContext runtimeContext)
        {
            // The stream wraps the caller's array and is opened read-only.
            using (var memoryStream = new MemoryStream(serializedNode, false))
            {
                var storage = this.Load(memoryStream);
                return Load(storage, runtimeContext);
            }
        }

        public byte[] SerializePropertyBag(Node node)
        {
            using (var memoryStream = new MemoryStream())
            {
                this.SavePropertyBag(memoryStream, node);
                // As with SerializeNode, the returned array holds only the serialized property bag.
                return memoryStream.ToArray();
            }
        }

        public void DeserializePropertyBag(byte[] serializedPropertyBag, Node node)
        {
            using (var memoryStream = new MemoryStream(serializedPropertyBag, false))
            {
                this.DeserializePropertyBag(memoryStream, node);
            }
        }

        #endregion


        #region Private methodes

        ISerializer _stringSerializer;

        ILogger _logger;

        readonly IEnumerable<Lazy<IStorageValidator>> _storageValidators;

        /// <summary>
        /// A null storage or a null context raises ArgumentNullException, both reported under the
        /// name storage. Validators run first because they may return a different Storage. Every
        /// node is created before any connection is wired, since a connection may point to a NodeId
        /// that comes later in the list. Errors are attached last.
        /// </summary>
        public IEnumerable<Node> GetNodes(Storage storage, IRuntimeContext context)
        {
            if (storage == null || context == null)
                throw new ArgumentNullException(nameof(storage));

            storage = ValidateStorage(storage, context);

            var hash = CreateInternalNodes(storage, context);

            CreateInterfacesAndProperties(hash);

            RegisterErrorStorage(hash);
            
            return hash.Values.Select(s => s.Node);
        }

        /// <summary>
        /// NodeIds must be unique, or ToDictionary throws; each node is built from its product,
        /// Count and stored NodeId.
        /// </summary>
        private Dictionary<int, MappingNodes> CreateInternalNodes(Storage storage, IRuntimeContext context)
        {
            return storage.Nodes.ToDictionary(s => s.NodeId, s => new MappingNodes
            {
                NodeStorage = s,
                Node = new Node(context.Helper.GetProductById(s.ProductId), s.Count, context, s.NodeId)
            });
        }

        private void CreateInterfacesAndProperties(Dictionary<int, MappingNodes> hash)
        {
            foreach (var value in hash.Values)
            {
                foreach (var connection in value.NodeStorage.Connections)
                {
                    var connectionInfo = value.Node.Connections[connection.InterfaceId];
                    // A stored target id that is not among the loaded NodeIds makes the dictionary
                    // indexer throw KeyNotFoundException.
                    connection.Nodes.ForEach(n => connectionInfo.Nodes.Add(hash[n].Node));
                }

                LoadPropertyBag(value.NodeStorage.PropertyBagStorage, value.Node);                
            }
        }

        /// <summary>
        /// With no validators the storage comes back unchanged; reading Lazy.Value creates a
        /// validator on first use.
        /// </summary>
        private Storage ValidateStorage(Storage storage, IRuntimeContext context)
        {
            foreach (var validator in _storageValidators)
            {
                // Each validator works on the storage the previous one returned.
                storage = validator.Value.ValidateStorage(storage, context);
            }

            return storage;
        }

        /// <summary>
        /// Only properties with a definition and a Persistency are written. A null value stays
        /// null; any other value is serialized with the definition's Type and wrapped in JRaw, so
        /// the text is embedded as raw JSON and not as a quoted string.
        /// </summary>
        private PropertyBagStorage GetPropertyBagStorage(Node node)
        {
            var propertyService = node.RuntimeContext.PropertyService;
            return new PropertyBagStorage {
                Properties = node.PropertyBag.InternalStorage
                .Select(pair => new
                {
                    Id = pair.Key,
                    pair.Value,
                    Definition = propertyService.GetPropertyDefinition(pair.Key, node)
                })
                .Where(a => a.Definition != null && a.Definition.Persistency != null)
                .Select(a => new PropertyBagStorageProperty
                {
                    PropertyId = a.Id,
                    Value = (a.Value == null ? null : new JRaw(_stringSerializer.Serialize(a.Definition.Type, a.Value, false)))
                }).ToArray()
            };
        }

        /// <summary>
        /// Mirrors GetPropertyBagStorage: the raw JSON text of each value is handed back to the
        /// definition's Persistency.
        /// </summary>
        private void LoadPropertyBag(PropertyBagStorage storage, Node node)
        {
            foreach (var property in storage.Properties)
            {
                var definition = node.RuntimeContext.PropertyService.GetPropertyDefinition(property.PropertyId, node);
                if (definition == null)
                {
                    // The Lazy defers building the message until the logger reads it.
                    var text = new Lazy<string>(() => "Property is missing: " + property.PropertyId + ". CTN: " + node.ProductInfo.Ctn);
                    _logger.Info(text);
                    continue;
                }

                // Properties without Persistency are skipped on load as they are on save; a stored
                // null writes null into the bag.
                if (definition.Persistency == null) continue;
                if (property.Value == null)
                    node.PropertyBag.InternalStorage[property.PropertyId] = null;
                else
                    node.PropertyBag.InternalStorage[property.PropertyId] = definition.Persistency.Deserialize(node, definition, property.Value.ToString());
            }
        }
        /// <summary>
        /// Stored validation errors are exposed on their node as the "ValidateStorageErrors"
        /// property; nodes with null or empty Errors are left untouched.
        /// </summary>
        private void RegisterErrorStorage(Dictionary<int, MappingNodes> hash)
        {
            var errorNodes = hash.Values
                .Where(n => n.NodeStorage.Errors != null && n.NodeStorage.Errors.Any())
                .ToList();

            if (errorNodes.Any())
            {
                foreach (var node in errorNodes)
                {
                    node.Node.PropertyBag.InternalStorage["ValidateStorageErrors"] = node.NodeStorage.Errors;
                }
            }
        }

        /// <summary>
        /// Pairs each stored record with the node created from it while a storage is being loaded.
        /// </summary>
        internal class MappingNodes
        {
            public NodeStorage NodeStorage { get; set; }

            public Node Node { get; set; }
        }

        #endregion
    }
}
