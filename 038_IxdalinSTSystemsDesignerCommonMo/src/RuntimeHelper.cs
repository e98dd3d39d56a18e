/*
 * Builds and edits a runtime graph of nodes in which each link is stored on both sides. A node's
 * down-direction connection lists the hosts it hangs from, and the host's connection with the same
 * interface id lists the attached nodes in order. Create, Add, CreateNewAndConnect and Replace all
 * work through Connect, Disconnect and the backlog of the shared SearchContext. Connect and
 * Disconnect carry the rooted flag through tree subtrees and report each change to the change
 * controller unless the context is undoing. The controller calls back into Undo, which replays a
 * recorded link at its recorded index.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    internal class RuntimeHelper : IRuntimeHelper, IRuntimeChangeUndoObserver
    {
        /// <summary>
        /// Each Create takes the next id, so the first node created by this helper gets 2 and the
        /// next gets 3.
        /// </summary>
        private int _id = 2;

        private IModelHelper _helper;

        private IRuntimeChangeController _subscriber;

        private IRuntimeModelSerializer _modelSerializer;

        private readonly IDependentProduct _dependentProduct;

        public RuntimeHelper(IModelHelper helper, IRuntimeChangeController subscriber, IRuntimeModelSerializer modelSerializer, IDependentProduct dependentProduct)
        {
            this._helper = helper;
            this._subscriber = subscriber;
            this._modelSerializer = modelSerializer;
            this._dependentProduct = dependentProduct;

            // Registering here routes undo and redo of connection changes back to Undo below.
            this._subscriber.SubscribeUndo(typeof(RuntimeChangeConnection), this);
        }

        #region IRuntimeHelper implementation 
        public void Undo(RuntimeChange change, bool undo, SearchContext context)
        {
            var rcc = change as RuntimeChangeConnection;
            if (rcc != null)
            {
                // On undo the recorded direction is flipped, and on redo it is kept. A recorded
                // connect that is undone (Connect true, undo true) disconnects. A recorded
                // disconnect that is undone reconnects at the index captured when the node was
                // removed.
                if (rcc.Connect != undo)
                {
                    this.Connect(rcc.Node, rcc.Interface, rcc.RemoteNode, context, rcc.PositionInHost);
                }
                else
                {
                    this.Disconnect(rcc.Node, rcc.Interface, rcc.RemoteNode, context);
                }
            }
        }

        public bool CanConnect(ProductInfo product, int count, InterfaceInfo interfaceInfo, Node host)
        {
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            ArgumentChecker.ThrowIfNullFast(host);
            ArgumentChecker.ThrowIfNullFast(product);

            if (!product.Interfaces.ContainsKey(interfaceInfo.Id))
            {
                // The interface isn't contained in the supported interfaces --> connection is not create-able
                return false;
            }

            var id = interfaceInfo.Id;
            // The host's connection for the same id holds the nodes already attached and the
            // host's own limit.
            var c = host.Connections[id];

            // unlimited
            if (c.InterfaceInfo.Multiplicity == -1)
            {
                return true;
            }

            // Capacity is the sum of count times multiplicity of everything attached, plus the
            // newcomer. With a host limit of 4, two attached nodes of count 1 and multiplicity 1
            // use 2. A new node of count 2 and multiplicity 1 then fits (4 ≤ 4), but one of count
            // 3 does not.
            var childMult = c.Nodes.Sum(s => s.Count * s.Connections[id].InterfaceInfo.Multiplicity);
            var newMult = interfaceInfo.Multiplicity * count;
            return childMult + newMult <= c.InterfaceInfo.Multiplicity;
        }

        public Node Create(ProductInfo productInfo, int count, SearchContext context, Node tempParent)
        {
            ArgumentChecker.ThrowIfNullFast(context);
            ArgumentChecker.ThrowIfNullFast(tempParent);

            // The temporary parent records where the node belongs before any link exists. Here the
            // node is only initialised and queued in the backlog, not connected.
            var result = new Node(productInfo, count, tempParent.RuntimeContext, this._id++)
                         {
                             TemporaryParent = tempParent
                         };

            this.InitNode(result, false, context);

            context.AddBacklog(result);

            return result;
        }

        public Node CreateNewAndConnect(ProductInfo productInfo, int count, InterfaceInfo interfaceInfo, Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(productInfo);

            var newNode = this.Create(productInfo, count, context, node);

            // Without a given interface, the first tree down interface of the new product is used;
            // First throws if the product has none.
            if (interfaceInfo == null)
            {
                interfaceInfo = newNode.ProductInfo.DownInterfaces.First(s => s.IsTree);
            }

            // The interface is re-resolved by id through the new product, so the new product's own
            // view of the link is used.
            interfaceInfo = productInfo.Interfaces[interfaceInfo.Id];
            // With a down-direction interface the new node hangs from node. Otherwise the roles
            // swap and node is hung under the new node through node's own interface for that id.
            if (interfaceInfo.IsDownDirection)
            {
                this.Connect(newNode, interfaceInfo, node, context);
            }
            else
            {
                this.Connect(node, node.Connections[interfaceInfo.Id].InterfaceInfo, newNode, context);
            }

            return newNode;
        }

        public Node Add(Node node, Node parent, Node nextNode, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);

            node.TemporaryParent = parent;
            // This initialises the children returned by the helper as loaded, without marking them
            // rooted.
            this.InitLoaded(node, false, context);

            var supportsQuantity = this._helper.SupportsQuantity(node.ProductInfo);

            var interfaceInfo = node.ProductInfo.DownInterfaces.First(i => i.IsTree && i.IsDownDirection);
            // Only optimize the quantity of products with single trees
            if (supportsQuantity)
            {
                if (interfaceInfo != null)
                {
                    // For products that support quantity, an existing sibling under parent with
                    // equal properties absorbs the new node. A sibling of count 3 plus a node of
                    // count 2 becomes count 5; the sibling is returned and the passed node stays
                    // unconnected.
                    var conn = parent.Connections[interfaceInfo.Id]
                                     .Nodes.FirstOrDefault(s => node.RuntimeContext.PropertyService.IsEqual(node, s));
                    if (conn != null)
                    {
                        var count = conn.Count + node.Count;
                        conn.PropertyBag.SetProperty("Count", count);
                        return conn;
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }

            if (nextNode != null)
            {
                // The index of nextNode in parent's list becomes the preferred insert position.
                // Connect then inserts the node at that index, so nextNode moves one slot on and
                // the new node lands just before it.
                var connsNext = nextNode.Connections.Values.Where(s => s.InterfaceInfo.IsDownDirection)
                    .Where(s => s.Nodes.Contains(parent));
                context.PreferredPositions = this.GetPrefferedPositions(connsNext, nextNode);
            }

            // If the parent has no capacity left, the node is returned without being connected or
            // queued.
            if (this.CanConnect(node.ProductInfo, node.Count, interfaceInfo, parent))
            {
                this.Connect(node, interfaceInfo, parent, context);
                context.AddBacklog(node);
            }

            return node;
        }

        public Node Replace(Node oldNode, ProductInfo product, Tuple<string, object> overrideProperty, SearchContext context, InterfaceInfo replaceInterface = null)
        {
            ArgumentChecker.ThrowIfNullFast(oldNode);

            InterfaceInfo interfaceInfoOld;
            var parent = this._helper.GetParent(oldNode, out interfaceInfoOld);

            // A missing replaceInterface, or an old node without a parent link, falls back to the
            // old link.
            if (replaceInterface == null || interfaceInfoOld == null)
            {
                replaceInterface = interfaceInfoOld;
            }

            // Only when the same interface is kept does the new node take over the old node's
            // index in each of its tree hosts, through the preferred positions read by Connect.
            if (replaceInterface == interfaceInfoOld)
            {
                var connsNext = oldNode.Connections.Values.Where(s => s.InterfaceInfo.IsDownDirection).Where(s => s.Nodes.Count > 0);
                context.PreferredPositions = this.GetPrefferedPositions(connsNext.Where(s => s.InterfaceInfo.IsTree), oldNode);
            }

            var oldChildren = this._helper.GetInScopeChildren(oldNode);
            var allChildren = this._helper.GetScopedChildren(oldNode).ToList();

            if (parent != null)
            {
                oldNode.TemporaryParent = parent;
            }

            // The count carries over only when the new product supports quantity; otherwise the
            // replacement is a single unit.
            var count = this._helper.SupportsQuantity(product) ? oldNode.Count : 1;
            var newNode = this.Create(product, count, context, oldNode.TemporaryParent);

            oldNode.RuntimeContext.PropertyService.CopyProperties(newNode, oldNode, overrideProperty, context);
            // Properties are copied first, and then NeedsRedundancy is cleared if the product
            // changed.
            this.ResetProperties(newNode, oldNode);

            if (replaceInterface != null)
            {
                // The interface is resolved through its first listed product, and the new node is
                // linked to the old parent before the old node is detached.
                this.Connect(newNode, replaceInterface.Products.First().Interfaces[replaceInterface.Id], parent, context);
            }

            oldChildren.ForEach(s => this.Remove(s, context));

            // Save child information such as connection point
            var empty = allChildren.Select(s => new { node = s, inter = s.ProductInfo.DownInterfaces.FirstOrDefault(r => r.IsTree && r.Products.Contains(newNode.ProductInfo)) })
                                   .Where(s => s.inter != null).ToList();
            // Children with a tree down interface that accepts the new product are kept in empty
            // together with that interface. Every other scoped child is removed, last first.
            allChildren.Except(empty.Select(n => n.node)).Reverse().ForEach(n => this.Remove(n, context));

            // Disconnect reconnect
            empty.ForEach(s => this.Disconnect(s.node, s.inter, oldNode, context));
            // The kept children are detached from the old node, and only then does the old node
            // lose all its remaining links.
            this.DisconnectAll(oldNode, context);
            // Kept children reattach to the new node only where capacity allows; those that do not
            // fit stay detached.
            empty.ForEach(s =>
                          {
                              if (this.CanConnect(s.node.ProductInfo, s.node.Count, s.inter, newNode))
                              {
                                  this.Connect(s.node, s.inter, newNode, context);
                              }
                          });

            var replacedParents = allChildren.ToList();
            // All former children, the new node and the children of the former children are
            // queued, and SatisfyBacklog processes them before the selection moves to the new
            // node.
            context.AddBacklog(replacedParents);
            context.AddBacklog(newNode);

            var newChilds = replacedParents.SelectMany(n => this._helper.GetChildren(n));
            context.AddBacklog(newChilds);

            newNode.RuntimeContext.Runtime.SatisfyBacklog(context);
            newNode.RuntimeContext.SelectionManager.Replace(oldNode, newNode, context);

            empty.ForEach(s =>
                          {
                              // After the backlog pass, any kept child whose product the
                              // dependent-product check rejects for the new node is fully
                              // disconnected again.
                              if (!this._dependentProduct.IsAvailable(s.node.ProductInfo, newNode))
                              {
                                  this.DisconnectAll(s.node, context);
                              }
                          });

            return newNode;
        }

        public void Connect(Node node, InterfaceInfo interfaceInfo, Node host, SearchContext context, int positionInHost = -1)
        {
            var id = interfaceInfo.Id;

            // Both sides are updated: the host joins the node's list, and the node joins the
            // host's list for the same id.
            node.Connections[id].Nodes.Add(host);
            var conn0n = host.Connections[id];

            var real0nCount = conn0n.Nodes.Count;
            // An explicit position from 0 up to the current count inserts there, and a position
            // equal to the count appends. A preferred position from the context is used only if it
            // is strictly below the count. With 3 attached nodes and no usable position, the node
            // is appended and 3 is recorded for undo.
            if ((positionInHost >= 0 && positionInHost <= real0nCount) || (context.PreferredPositions != null && context.PreferredPositions.TryGetValue(id, out positionInHost) && positionInHost < real0nCount))
            {
                conn0n.Nodes.Insert(positionInHost, node);
            }
            else
            {
                positionInHost = real0nCount; // remember for undo
                conn0n.Nodes.Add(node);
            }

            if (!interfaceInfo.IsDownDirection)
            {
                throw new InvalidOperationException();
            }

            // Attaching an unrooted node under a rooted host through a tree link marks the node's
            // subtree rooted and reports each of its nodes.
            if (interfaceInfo.IsTree && host.IsRooted && !node.IsRooted && interfaceInfo.IsDownDirection)
            {
                this.ProcessSubtree(node, true, context);
            }

            // Nothing is recorded while undoing, so replaying a change does not add a new history
            // entry.
            if (!context.UndoOperation)
            {
                this._subscriber.ConnectionChanged(new RuntimeChangeConnection(node, true, interfaceInfo, host, positionInHost), context);
            }
        }

        public void Disconnect(Node node, InterfaceInfo interfaceInfo, Node host, SearchContext context)
        {
            var id = interfaceInfo.Id;
            // The index is taken before removal, so the recorded change can restore the node to
            // the same slot. It is -1 if the node was not in the host's list.
            var removePosition = host.Connections[id].Nodes.IndexOf(node);

            node.Connections[id].Nodes.Remove(host);
            if (removePosition >= 0)
            {
                host.Connections[id].Nodes.RemoveAt(removePosition);
            }

            // For an up-direction interface the two nodes are swapped and the interface is
            // re-resolved through the new node's product. The code below then always sees the
            // hanging node and its holder.
            if (!interfaceInfo.IsDownDirection)
            {
                var tmp = node;
                node = host;
                host = tmp;
                interfaceInfo = node.ProductInfo.Interfaces[id];
            }

            // Cutting a tree link under a rooted host takes the subtree out of the rooted set and
            // drops its nodes from the backlog.
            if (interfaceInfo.IsTree && host.IsRooted)
            {
                this.ProcessSubtree(node, false, context);
            }

            if (!context.UndoOperation)
            {
                // The interface's behaviour is told of the disconnect only outside undo, and only
                // if it implements the disconnecting contract.
                var runtimeInterfaceDisconnectingBehaviour = interfaceInfo.Behavior as IRuntimeInterfaceDisconnectingBehavior;
                if (runtimeInterfaceDisconnectingBehaviour != null)
                {
                    runtimeInterfaceDisconnectingBehaviour.Disconnected(node, interfaceInfo, host);
                }

                this._subscriber.ConnectionChanged(new RuntimeChangeConnection(node, false, interfaceInfo, host, removePosition), context);
            }
        }

        public void Remove(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // For a scoped node, each child returned by the helper is detached from everything,
            // last child first. Otherwise only the node's own links are cut.
            if (this._helper.IsScoped(node))
            {
                this._helper.GetChildren(node).Reverse().ToList().ForEach(s => this.DisconnectAll(s, context));
            }
            else
            {
                this.DisconnectAll(node, context);
            }
        }

        public Node FindAvailable(Node node, InterfaceInfo interfaceInfo, SearchContext context, bool respectCapacity)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);

            Node result;

            if (respectCapacity)
            {
                // When capacity is respected, the first reachable candidate that CanConnect
                // accepts as host is returned, or null if there is none.
                result = this.FindAvailable(node, interfaceInfo, context).FirstOrDefault(a => this.CanConnect(node.ProductInfo, node.Count, interfaceInfo, a));
            }
            else
            {
                result = this.FindAvailable(node, interfaceInfo, context).FirstOrDefault();
            }

            return result;
        }

        public IEnumerable<Node> FindAvailable(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);

            // Each call uses a fresh visited set. The walk is lazy, and the start node itself is
            // yielded if the interface lists its product.
            var cache = new HashSet<Node>();
            foreach (var n in this.FindAvailable(node, cache, null))
            {
                if (interfaceInfo.Products.Contains(n.ProductInfo))
                {
                    yield return n;
                }
            }
        }

        public IEnumerable<Node> FindAvailable(Node node, SearchContext context)
        {
            var cache = new HashSet<Node>();
            foreach (var n in this.FindAvailable(node, cache, null))
            {
                yield return n;
            }
        }

        public void InitLoaded(Node node, bool rooted, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);

            var children = this._helper.GetChildren(node);

            if (rooted)
            {
                foreach (var child in children)
                {
                    // When rooted is set, children are marked rooted before their properties are
                    // initialised; when it is false, their flag is left unchanged.
                    child.IsRooted = rooted;
                }
            }

            foreach (var child in children)
            {
                this.InitNode(child, true, context);
            }

            foreach (var child in children)
            {
                // Each up-direction tree link already present on a loaded child is reported as a
                // loaded connect. The remote node is the attached side, the child is the host, and
                // the remote product's interface for that id is used.
                foreach (var connection in child.Connections.Values.Where(c => !c.InterfaceInfo.IsDownDirection && c.InterfaceInfo.IsTree))
                {
                    foreach (var remote in connection.Nodes)
                    {
                        this._subscriber.ConnectionChanged(
                                      new RuntimeChangeConnection(
                                          remote,
                                          true,
                                          remote.ProductInfo.Interfaces[connection.InterfaceInfo.Id],
                                          child,
                                          loaded: true),
                                      context);
                    }
                }
            }

            if (rooted)
            {
                foreach (var child in children)
                {
                    // NodeChanged is reported only for a rooted load.
                    this._subscriber.NodeChanged(new RuntimeChangeNode(child, true), context);
                }
            }

            context.AddBacklog(children);
        }

        #endregion

        private void ResetProperties(Node newNode, Node oldNode)
        {
            if (newNode.ProductInfo.Id != oldNode.ProductInfo.Id)
            {
                newNode.PropertyBag.SetProperty("NeedsRedundancy", false);
            }
        }

        private void InitNode(Node node, bool loading, SearchContext context)
        {
            // Loading is false for freshly created nodes and true for nodes coming through
            // InitLoaded.
            node.RuntimeContext.PropertyService.InitializeProperties(node, loading, context);
        }

        /// <summary>
        /// A depth-first walk in which each node is yielded before its neighbours. The cache marks
        /// visited nodes, so walking the two-sided links in both directions still ends.
        /// </summary>
        private IEnumerable<Node> FindAvailable(Node node, HashSet<Node> cache, InterfaceInfo interfaceFrom)
        {
            if (!cache.Contains(node))
            {
                cache.Add(node);
                yield return node;

                IEnumerable<Connection> connections;

                if (this._helper.IsScoped(node))
                {
                    // The start node and every non-scoped node follow all their connections. A
                    // scoped node reached through a link follows only links of the opposite
                    // direction to the one it was reached by.
                    if (interfaceFrom == null)
                    {
                        connections = node.Connections.Values;
                    }
                    else
                    {
                        if (!interfaceFrom.IsDownDirection)
                        {
                            connections = node.Connections.Values.Where(s => s.InterfaceInfo.IsDownDirection);
                        }
                        else
                        {
                            connections = node.Connections.Values.Where(s => !s.InterfaceInfo.IsDownDirection);
                        }
                    }
                }
                else
                {
                    connections = node.Connections.Values;
                }

                foreach (var c in connections)
                {
                    foreach (var n in c.Nodes)
                    {
                        var r = this.FindAvailable(n, cache, c.InterfaceInfo);
                        foreach (var tn in r)
                        {
                            yield return tn;
                        }
                    }
                }
            }
        }

        private IReadOnlyDictionary<int, int> GetPrefferedPositions(IEnumerable<Connection> downConnections, Node node)
        {
            // Maps each interface id to the index of node in the list held by the first node of
            // that connection, which is its host.
            return downConnections
                .Select(s => new
                             {
                                 Interface = s.InterfaceInfo.Id,
                                 Position = s.Nodes.First().Connections[s.InterfaceInfo.Id].Nodes.IndexOf(node)
                             })
                .ToDictionary(s => s.Interface, s => s.Position);
        }

        private void ProcessSubtree(Node node, bool attach, SearchContext context)
        {
            foreach (var child in this._helper.GetChildren(node))
            {
                {
                    // On detach the node also leaves the backlog, so the backlog pass skips nodes
                    // that are no longer rooted.
                    child.IsRooted = attach;
                    this._subscriber.NodeChanged(new RuntimeChangeNode(child, attach), context);

                    if (!attach)
                    {
                        context.Backlog.Remove(child);
                    }
                }
            }
        }

        private void DisconnectAll(Node node, SearchContext context)
        {
            node.Connections.Values.ForEach(
                       c =>
                       {
                           if (c.Nodes.Count > 0)
                           {
                               // The list is copied first because Disconnect removes entries from
                               // c.Nodes while the loop runs.
                               c.Nodes.ToList().ForEach(n => this.Disconnect(node, c.InterfaceInfo, n, context));
                           }
                       });
        }
    }
}
