/*
 * Answers structural queries over a product model and its runtime node tree: attribute lookups,
 * interface groups, product searches by CTN, and walks up and down the tree. The constructor reads
 * the model from the provider once and precomputes attribute ids, a product-by-id dictionary,
 * interfaces grouped by name, scoped products, tree interface ids and active block CTNs, so later
 * queries reuse these snapshots. Node walks follow connections: a down-direction tree connection
 * leads to the parent, and connections that are not down-direction lead to children. Scope comes
 * from the ScopedInterface attribute on an interface, and many queries filter or stop at those
 * scoped boundaries.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    internal class ModelHelper : IModelHelper
    {
        private readonly ISerializer _serializer;

        private readonly IRuntimeModelSerializer _modelSerializer;

        private readonly InfoModel _model;

        private readonly int _scopedInterfaceId;

        private readonly int _interfaceGroups;

        private readonly int _supportsQuantityAttribute;

        private readonly Dictionary<int, ProductInfo> _productsHash;

        private readonly Dictionary<string, IEnumerable<InterfaceInfo>> _interfaceByName;

        private readonly List<ProductInfo> _scopedProducts;

        private readonly string[] _allCtns;

        private readonly int[] _treeInterfaces;

        public ModelHelper(ISerializer serializer, IInfoModelProvider provider, IRuntimeModelSerializer modelSerializer)
        {
            // The order of assignments matters: _model must be set before GetAttributeId reads it,
            // and _scopedInterfaceId must be set before IsScoped runs in the scoped-products query
            // below.
            this._serializer = serializer;
            this._model = provider.Model;
            this._modelSerializer = modelSerializer;
            // Backs GetProductById; ToDictionary throws ArgumentException if two products share an
            // id.
            this._productsHash = this._model.Products.ToDictionary(s => s.Id, s => s);
            this._scopedInterfaceId = this.GetAttributeId("ScopedInterface");
            this._interfaceGroups = this.GetAttributeId("InterfaceGroups");
            this._supportsQuantityAttribute = this.GetAttributeId("SupportsQuantity");

            // Down interfaces from every product are grouped by model name, so one name can map to
            // several interfaces; GetInterfaceIdByName takes the first of them.
            this._interfaceByName = this._model.Products.SelectMany(s => s.DownInterfaces)
                                       .GroupBy(s => s.Model.Name)
                                       .ToDictionary(s => s.Key, s => s.OfType<InterfaceInfo>());

            // A product counts as scoped when any one of its interfaces carries the
            // ScopedInterface attribute.
            this._scopedProducts = this._model.Products.Where(p => p.Interfaces.Values.Any(i => this.IsScoped(i))).ToList();

            // Each tree interface id seen on any product's down side, listed once.
            this._treeInterfaces = this._model.Products.SelectMany(s => s.DownInterfaces).Where(s => s.IsTree).Select(s => s.Id).Distinct().ToArray();

            // Only block products without the Removed attribute contribute a CTN, and a CTN shared
            // by several products appears once.
            var ctnAttr = this.GetAttributeId("Removed");
            this._allCtns = this._model.Products
                               .Where(p => p.Model.Type == ProductTypes.Block && !p.Attributes.ContainsInt(ctnAttr))
                               .Select(p => p.Ctn)
                               .Distinct()
                               .ToArray();
        }

        public IEnumerable<ProductInfo> ScopedProducts
        {
            get { return this._scopedProducts; }
        }

        public IEnumerable<ProductInfo> AllProducts
        {
            get { return this._model.Products; }
        }

        public string[] AllCtns
        {
            get { return this._allCtns; }
        }

        public int[] TreeInterfaces
        {
            get { return this._treeInterfaces; }
        }

        /// <summary>
        /// Keeps the interfaces whose InterfaceGroups attribute text equals groupName exactly; the
        /// filter is lazy and runs when the result is enumerated.
        /// </summary>
        public IEnumerable<InterfaceInfo> GetInterfaceGroup(ProductInfo product, string groupName)
        {
            ArgumentChecker.ThrowIfNullFast(product);
            return product.Interfaces.Values.Where(ProductInterfaceInfo=>
                    {
                        string val;
                        return ProductInterfaceInfo.Attributes.TryGet(this._interfaceGroups, out val) && val == groupName;
                    });
        }

        public IEnumerable<InterfaceInfo> GetInterfaceGroup(ProductInfo product, InterfaceInfo interfaceInfo)
        {
            string interfaceGroup;

            // A null interface, or one without a group attribute, yields a one-element list
            // holding that interface (null included) instead of a group.
            if (interfaceInfo == null || !interfaceInfo.Attributes.TryGet(this._interfaceGroups, out interfaceGroup))
            {
                return new List<InterfaceInfo> { interfaceInfo };
            }

            return this.GetInterfaceGroup(product, interfaceGroup);
        }

        public int GetInterfaceIdByName(string interfaceName)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown name; GroupBy
            // never produces empty groups, so First always finds an element.
            return this._interfaceByName[interfaceName].First().Id;
        }

        public ProductInfo FindProduct(string name)
        {
            // Null when no product has that model name.
            return this._model.Products.FirstOrDefault(s => s.Model.Name == name);
        }

        public ProductInfo FindMainProductByCtn(string ctn, int attributeId)
        {
            // Preference order: the first product with this CTN that has attributeId set,
            // otherwise the first whose up interfaces include neither secondary nor accessory
            // behavior, otherwise null.
            var products = this.FindProductsByCTN(ctn);
            return products.FirstOrDefault(item=>
                               {
                                   string val;
                                   return item.Attributes.TryGet(attributeId, out val);
                               })
                   ?? products.FirstOrDefault(p => !p.UpInterfaces.Any(this.IsSecondaryInterface) && !p.UpInterfaces.Any(this.IsAccessoryInterface));
        }

        public ProductInfo FindSecondaryProductByCtn(string ctn)
        {
            // Null when no product with this CTN has a secondary up interface.
            return this.FindProductsByCTN(ctn).FirstOrDefault(p => p.UpInterfaces.Any(this.IsSecondaryInterface));
        }

        private IEnumerable<ProductInfo> FindProductsByCTN(string ctn)
        {
            return this._model.Products.Where(s => s.Ctn == ctn);
        }

        public bool SupportsQuantity(ProductInfo productInfo)
        {
            ArgumentChecker.ThrowIfNullFast(productInfo);
            return productInfo.Attributes.ContainsInt(this._supportsQuantityAttribute);
        }

        public int GetAttributeId(string name)
        {
            return this._model.Attributes[name];
        }

        public decimal GetAttributeWithFallback(ProductInfo p, int attr, decimal fallback)
        {
            ArgumentChecker.ThrowIfNullFast(p);
            double result;
            // A value stored as double is converted to decimal; for example 2.5 gives 2.5m, and an
            // absent attribute with fallback 1 gives 1.
            return p.Attributes.TryGet(attr, out result)
                    ? (decimal)result
                    : fallback;
        }

        public ProductInfo GetProductById(int productId)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown id.
            return this._productsHash[productId];
        }

        public InterfaceInfo GetInterfaceByName(Node node, string interfaceName)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // First throws InvalidOperationException when no connection's interface has that name.
            return node.Connections.First(s => s.Value.InterfaceInfo.Model.Name == interfaceName).Value.InterfaceInfo;
        }

        public Node GetParent(Node node, out InterfaceInfo interfaceToChild)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // The first down-direction tree connection that has nodes is the link upward, and its
            // first node is the parent.
            var hardLink = node.Connections.Values
                    .Where(s => s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree && s.Nodes.Any())
                    .FirstOrDefault();

            if (hardLink != null)
            {
                var child = hardLink.Nodes.First();
                // Connections are keyed by interface id, so this reads the parent's side of the
                // same link; for a root both results are null.
                interfaceToChild = child.Connections[hardLink.InterfaceInfo.Id].InterfaceInfo;
                return child;
            }

            interfaceToChild = null;
            return null;
        }

        public Node GetParent(Node node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            var hardLink = node.Connections.Values
                    .Where(s => s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree && s.Nodes.Any())
                    .FirstOrDefault();

            if (hardLink != null)
            {
                return hardLink.Nodes.First();
            }

            return null;
        }

        public Node GetParentOrTemp(Node node)
        {
            // Falls back to TemporaryParent only when no tree link exists; a null node throws
            // inside GetParent first.
            return this.GetParent(node) ?? node.TemporaryParent;
        }

        public IEnumerable<Node> GetScopedChildren(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // One level only: nodes on connections that are not down-direction and whose interface
            // is scoped.
            return node.Connections.Values
                .Where(s => !s.InterfaceInfo.IsDownDirection && this.IsScoped(s.InterfaceInfo))
                .SelectMany(s => s.Nodes);
        }

        public IEnumerable<Node> GetScopedChildrenRecursively(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // The result starts with node itself; Union drops duplicates, and the chain is lazy,
            // so it is evaluated only when enumerated.
            var result = Enumerable.Repeat(node, 1);

            foreach (Node child in node.Connections.Values
                             .Where(s => !s.InterfaceInfo.IsDownDirection && this.IsScoped(s.InterfaceInfo))
                             .SelectMany(s => s.Nodes))
            {
                result = result.Union(this.GetScopedChildrenRecursively(child));
            }

            return result;
        }

        public List<Node> GetInScopeChildren(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // Collects the subtree under node's direct tree children but stops at node's scoped
            // children; node itself is not included.
            return this.GetInScopeChildren(node, node.Connections
                .Values.Where(s => !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree).SelectMany(s => s.Nodes));
        }

        public List<Node> GetInScopeChildrenWithSelf(Node node)
        {
            // Same walk started at node, so node comes first in the list unless it is one of its
            // own scoped children.
            return this.GetInScopeChildren(node, Enumerable.Repeat(node, 1));
        }

        public IEnumerable<InterfaceInfo> GetInterfaceByName(string interfaceName)
        {
            return this._interfaceByName[interfaceName];
        }

        public InterfaceInfo GetBackwardInterface(InterfaceInfo i)
        {
            ArgumentChecker.ThrowIfNullFast(i);
            // Looks up the interface with the same id on the first product linked to i; First
            // throws when i has no products.
            return i.Products.First().Interfaces[i.Id];
        }

        public IEnumerable<Node> GetChildren(Node node)
        {
            var result = new List<Node>();
            // Depth-first and unbounded: node first, then every tree child below it, with no
            // duplicate check.
            this.CollectItems(node, result);
            return result;
        }

        public IEnumerable<Node> GetChildren(Node root, int depth)
        {
            var result = new List<Node>();
            // Depth 0 returns only root; depth 1 returns root followed by its direct tree
            // children.
            this.CollectItems(root, result, depth, 0);
            return result;
        }

        public bool IsScoped(InterfaceInfo interfaceInfo)
        {
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            return interfaceInfo.Attributes.ContainsString(this._scopedInterfaceId);
        }

        public bool IsScoped(ProductInfo product)
        {
            ArgumentChecker.ThrowIfNullFast(product);
            // A product without a tree down interface has no parent link and counts as scoped;
            // otherwise scope follows the first such interface.
            var hardInterface = product.DownInterfaces.FirstOrDefault(s => s.IsTree);

            if (hardInterface == null)
            {
                return true;
            }

            return this.IsScoped(hardInterface);
        }

        public bool IsScoped(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            return this.IsScoped(node.ProductInfo);
        }

        public List<Node> GetScopedParents(Node node)
        {
            // Walks from the parent up to the root, keeping every ancestor that has any scoped
            // down interface, nearest first; node itself is not checked.
            var result = new List<Node>(3);
            InterfaceInfo deadCode;
            var parentNode = this.GetParent(node, out deadCode);

            while (parentNode != null)
            {
                if (parentNode.ProductInfo.DownInterfaces.Any(r => this.IsScoped(r)))
                {
                    result.Add(parentNode);
                }

                parentNode = this.GetParent(parentNode, out deadCode);
            }

            return result;
        }

        /// <summary>
        /// Gets the scoped parent or self.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>The node itself or its nearest scoped parent; null if there is none.</returns>
        public Node GetScopedParentOrSelf(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            if (node.ProductInfo.DownInterfaces.Any(r => this.IsScoped(r)))
            {
                return node;
            }

            Node parentNode;
            InterfaceInfo deadCode;
            parentNode = this.GetParent(node, out deadCode);

            while (parentNode != null)
            {
                if (parentNode.ProductInfo.DownInterfaces.Any(r => this.IsScoped(r)))
                {
                    return parentNode;
                }

                parentNode = this.GetParent(parentNode, out deadCode);
            }

            return null;
        }

        public List<Node> GetScopedParentsIncludingRoot(Node node)
        {
            var result = new List<Node>(3);
            InterfaceInfo interfaceInfo;
            // Here an ancestor is kept when the parent-side interface of the link reaching it is
            // scoped, rather than by inspecting the ancestor's product.
            Node parentNode = this.GetParent(node, out interfaceInfo);

            while (parentNode != null)
            {
                if (interfaceInfo != null && this.IsScoped(interfaceInfo))
                {
                    result.Add(parentNode);
                }

                parentNode = this.GetParent(parentNode, out interfaceInfo);
            }

            return result;
        }

        public List<ProductInfo> GetParents(ProductInfo product)
        {
            // Products on the far side of the first tree down interface; an empty list when the
            // product has none.
            return product.DownInterfaces.FirstOrDefault(i => i.IsTree)?.Products.ToList() ?? new List<ProductInfo>();
        }

        public string GetScope(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // Returns the ScopedInterface attribute text, or null when there is no tree down
            // interface or the attribute is missing.
            var interfaceInfo = node.ProductInfo.DownInterfaces.FirstOrDefault(i => i.IsTree);

            if (interfaceInfo != null)
            {
                string ret;
                if (interfaceInfo.Attributes.TryGet(this._scopedInterfaceId, out ret))
                {
                    return ret;
                }
            }

            return null;
        }

        public Node GetNextSameLevelNode(Node node, out Node parent)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            Node next = null;
            InterfaceInfo deadCode;
            // The parent comes from the node's own runtime helper, and the out interface gives the
            // id under which the parent lists its children.
            parent = node.RuntimeContext.Helper.GetParent(node, out deadCode);
            if (parent != null)
            {
                var para = parent.Connections[deadCode.Id].Nodes;
                var indexOfNode = para.IndexOf(node);
                // Example: for siblings [a, b, c] and node b, the index is 1 and the count 3
                // exceeds 2, so c is returned; for c, 3 <= 3 gives null.
                next = para.Count <= indexOfNode + 1 ? null : para[indexOfNode + 1];
            }

            return next;
        }

        public bool IsSecondaryInterface(InterfaceInfo inter)
        {
            ArgumentChecker.ThrowIfNullFast(inter);
            // The Behavior text must be a prefix of the literal, so "Secondary" and the full name
            // both match, while null or empty never matches.
            return !string.IsNullOrEmpty(inter.Model.Behavior) && "SecondaryProductInterfaceBehavior".StartsWith(inter.Model.Behavior);
        }

        public bool IsAccessoryInterface(InterfaceInfo inter)
        {
            ArgumentChecker.ThrowIfNullFast(inter);
            return !string.IsNullOrEmpty(inter.Model.Behavior) && "AccessoryInterfaceBehavior".StartsWith(inter.Model.Behavior);
        }

        public bool IsRedundant(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // Either a true IsRedundant flag in the node's property bag or a Redundant up
            // interface on its product marks the node.
            return node.PropertyBag.GetProperty<bool>("IsRedundant") || this.IsRedundant(node.ProductInfo);
        }

        public bool IsRedundant(ProductInfo product)
        {
            ArgumentChecker.ThrowIfNullFast(product);
            return product.UpInterfaces.Any(i => i.Model.Behavior == "Redundant");
        }

        public T GetObjectValue<T>(AttributeInfo attributes, int attributeId)
        {
            // A null AttributeInfo yields default(T) and caches nothing.
            if (attributes == null)
            {
                return default(T);
            }

            object cache;

            if (attributes.ObjectCache.TryGetValue(attributeId, out cache))
            {
                return (T)cache;
            }

            var value = default(T);
            string textValue;

            if (attributes.TryGet(attributeId, out textValue))
            {
                value = this._serializer.Deserialize<T>(textValue);
            }

            // default(T) is cached as well when the attribute is absent, so each id is read and
            // deserialized once per AttributeInfo; the cache is keyed only by id, and a later read
            // casts the stored object to the requested T.
            attributes.ObjectCache[attributeId] = value;

            return value;
        }

        /// <summary>
        /// Builds "Name(index)" entries from node up to the root, nearest first, joined with ", ";
        /// unnamed nodes add no entry, but the walk continues through them.
        /// </summary>
        public string GetFullPathInTree(Node node)
        {
            List<string> list = new List<string>();
            while (node != null)
            {
                if (!string.IsNullOrEmpty(node.ProductInfo.Model.Name))
                {
                    Node parent = node.RuntimeContext.Helper.GetParent(node);
                    List<Node> children = (parent != null) ? parent.RuntimeContext.Helper.GetChildren(parent, 1).ToList() : null;
                    // GetChildren(parent, 1) lists the parent first, so subtracting one gives the
                    // position among siblings: parent at 0 and the first child at 1 gives "(0)". A
                    // root always gets 0.
                    string item = $"{node.ProductInfo.Model.Name}({((children != null) ? children.IndexOf(node) - 1 : 0)})";
                    list.Add(item);
                }

                node = node.RuntimeContext.Helper.GetParent(node);
            }

            return string.Join(", ", list);
        }

        private void CollectItems(Node node, HashSet<Node> hash, List<Node> result)
        {
            // Nodes in hash act as barriers: neither they nor anything below them is added, and
            // hash is never extended during the walk.
            if (hash.Contains(node))
            {
                return;
            }

            result.Add(node);
            node.Connections.Values.Where(s => !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree).SelectMany(s => s.Nodes).ForEach(s => this.CollectItems(s, hash, result));
        }

        private void CollectItems(Node node, List<Node> result)
        {
            result.Add(node);

            node.Connections.Values
                .Where(s => !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree)
                .SelectMany(s => s.Nodes)
                .ForEach(s => this.CollectItems(s, result));
        }

        private void CollectItems(Node node, List<Node> result, int depth, int currentDepth)
        {
            result.Add(node);

            // currentDepth counts levels below the start, so children are added only while it is
            // below depth.
            if (currentDepth < depth)
            {
                node.Connections.Values.Where(s => !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree).SelectMany(s => s.Nodes).ForEach(s => this.CollectItems(s, result, depth, currentDepth + 1));
            }
        }
        private List<Node> GetInScopeChildren(Node node, IEnumerable<Node> startfrom)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // The barrier set is node's direct scoped children, so collection stops where a child
            // scope begins.
            var nodes = node.Connections.Values.Where(s => !s.InterfaceInfo.IsDownDirection && this.IsScoped(s.InterfaceInfo)).SelectMany(s => s.Nodes);
            var hash = new HashSet<Node>(nodes);
            var result = new List<Node>();
            startfrom.ForEach(c => this.CollectItems(c, hash, result));
            return result;
        }
    }
}
