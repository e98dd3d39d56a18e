using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Calculates the power scheme
    /// </summary>
    internal class PowerSchemeCalculator : IRuntimeService, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver
    {
        private IModelHelper _helper;
        private IModelErrorRegister _modelErrorRegister;
        private readonly PowerSchemeDataService _data;

        /// <summary>
        /// Initializes a new instance of the <see cref="PowerSchemeCalculator"/> class.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="change">The change.</param>
        /// <param name="modelErrorRegister">The model error register.</param>
        /// <param name="data">The power scheme data service.</param>
        public PowerSchemeCalculator(IModelHelper helper, IRuntimeChangeController change, IModelErrorRegister modelErrorRegister, PowerSchemeDataService data)
        {
            _helper = helper;
            _modelErrorRegister = modelErrorRegister;
            _data = data;
            Subscribe(helper, change);
        }

        /// <summary>
        /// Returns the typical / defined data of a node
        /// </summary>
        /// <param name="node">Node to work with. Needs valid <see cref="Node.ProductInfo"/></param>
        /// <returns>Data of that product to work with anyone except this calculator</returns>
        /// <remarks>Needed by Load Matrix</remarks>
        public PowerSchemeCurrentData GetProductCurrent(Node node)
        {
            // An override property has priority over the product's default current data.
            var overrideCurrent = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerSchemeCurrentOverride);
            if (overrideCurrent != null)
            {
                return overrideCurrent;
            }
            return _data.GetProductInfo(node.ProductInfo).CurrentData;
        }

        /// <summary>
        /// Called when the current value / property of a node was reported to be changed
        /// </summary>
        /// <param name="node">Node that was changed</param>
        /// <param name="current">New current value of the node</param>
        public void CurrentChanged(Node node, PowerSchemeCurrentData current)
        {
            var data = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty);
            // This is a reference comparison, so a new data object with equal values still
            // propagates. An equal reference stops the propagation.
            if (current == data)
            {
                return;
            }
            PropagateDown(node, current);
        }

        /// <summary>
        /// Is node calculated yet or do we have calc it
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        /// <remarks>Effects <see cref="GetOutputCurrent(Node)"/></remarks>
        public bool IsNodeCalculated(Node node)
        {
            var data = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty);
            return data != null;
        }

        /// <summary>
        /// Returns the current that is satisfied by a node to its childs
        /// </summary>
        /// <param name="node">Node to find it out</param>
        /// <returns>Total current</returns>
        /// <remarks>Caclulates the node if no calculation exists</remarks>
        public PowerSchemeCurrentData GetOutputCurrent(Node node)
        {
            // The calculation is cached in the property bag, so later calls return the stored
            // value until PropagateDown replaces it.
            var existingData = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty);
            if (existingData != null)
            {
                return existingData;
            }
            else
            {
                var data = CalculateNode(node);
                node.PropertyBag.SetProperty(FireModelDefinitions.PowerNodeCalculationProperty, data);
                return data;
            }
        }

        /// <summary>
        /// Finds available power sources in scope
        /// </summary>
        /// <param name="productIds">List of products that are of interest</param>
        /// <param name="scope">Node to be the scope root</param>
        /// <returns>Enumeration of <see cref="PowerSourceInfo"/></returns>
        public IEnumerable<PowerSourceInfo> GetSources(HashSet<int> productIds, Node scope)
        {
            // Walks up through logical parents, including temporary parents, and yields every
            // ancestor whose product is in productIds and has an aux source. An ancestor that is
            // not a source can still offer sources through single-product hub interfaces.
            InterfaceInfo intfm;
            var parent = GetParent(scope, out intfm);

            while (parent != null)
            {
                var data = _data.GetProductInfo(parent.ProductInfo);
                if (productIds.Contains(parent.ProductInfo.Id) && data.AuxPowerSource != null)
                {
                    yield return new PowerSourceInfo
                    {
                        Node = parent,
                        AuxPower = data.AuxPowerSource,
                        Index = intfm == null ? 0 : parent.Connections[intfm.Id].Nodes.IndexOf(scope)   // use remote scope position
                    };
                }
                else
                {
                    var hubs = parent.ProductInfo.UpInterfaces.Where(s =>
                    {
                        // Only interfaces limited to exactly one product are considered, and that
                        // product must be a hub. Hubs are yielded sorted by model name.
                        if (s.Products.Count == 1)
                        {
                            return s.Products.Any(r => productIds.Contains(r.Id)) && s.Products.All(r => r.Model.Type == ProductTypes.Hub);
                        }
                        return false;
                    }).OrderBy(s => s.Products[0].Model.Name);

                    foreach (var hub in hubs)
                    {
                        var product = hub.Products[0];
                        data = _data.GetProductInfo(product);
                        if (productIds.Contains(product.Id) && data.AuxPowerSource != null)
                        {
                            yield return new PowerSourceInfo
                            {
                                Node = parent,
                                AuxPower = data.AuxPowerSource,
                                InterfaceToHub = hub,
                                HubProduct = product
                            };
                        }
                    }
                }
                // The next iteration uses the current parent as the scope, so the indices refer to
                // the child that was just climbed from.
                scope = parent;
                parent = GetParent(parent, out intfm);
            }
        }

        /// <summary>
        /// Returns all the available power sources for a node
        /// </summary>
        /// <param name="node">The node to analyse</param>
        /// <returns>All available power sources</returns>
        public IEnumerable<PowerSourceInfo> GetSources(Node node)
        {
                /* All providers */
                HashSet<int> productIds;
                // The allowed sources are the intersection over all aux-capable nodes in the
                // scope. With no such nodes, every aux provider is allowed. Example: {1,2,3} ∩
                // {2,3,4} gives {2,3}.
                var children = GetScoped(node, out var scope).ToList();
                if (children.Count == 0)
                {
                    productIds = _data.AllAuxProviders;
                }
                else if (children.Count == 1)
                {
                    productIds = _data.GetProductInfo(children[0].ProductInfo).AllowedPowerSources;
                }
                else
                {
                    // A copy is made because IntersectWith changes the set in place and would
                    // otherwise corrupt the product data's own set.
                    productIds = new HashSet<int>(_data.GetProductInfo(children[0].ProductInfo).AllowedPowerSources);
                    children.Skip(1).ForEach(next =>
                    {
                        productIds.IntersectWith(_data.GetProductInfo(next.ProductInfo).AllowedPowerSources);
                    });
                }
                return GetSources(productIds, scope);

        }

        /// <summary>
        /// Returns the power source of a node
        /// </summary>
        /// <param name="node">Node that wants to know its power source</param>
        /// <returns>PowerSource or null</returns>
        public PowerSourceInfo GetNodeSource(Node node)
        {
                /* Find source property */
                string source = (string)_helper.GetScopedParentOrSelf(node).PropertyBag.GetProperty(FireModelDefinitions.AuxPowerSourceProperty);
                // The property is read on the scoped parent, so every node in a scope shares one
                // source. First throws if the stored source is not among the current candidates.
                if (source != FireModelDefinitions.AuxPowerSourceNull)
                {
                    return GetSources(node).First(r => r.AuxPower == source);
                }
                return null;
        }

        /// <summary>
        /// Gets all nodes in the scope of a node that have an aux power output
        /// </summary>
        /// <param name="node">A consumer</param>
        /// <param name="scope">Root of all that stuff</param>
        /// <returns>All consumers</returns>
        public IEnumerable<Node> GetScoped(Node node, out Node scope)
        {
                scope = _helper.GetScopedParentOrSelf(node);

                // An AuxOutputInterfaceID of -1 marks products without an aux output, and those
                // are excluded.
                return _helper.GetInScopeChildrenWithSelf(scope).Where(s => _data.GetProductInfo(s.ProductInfo).AuxOutputInterfaceID != -1);
        }

        /// <summary>
        /// Returns the interface where the power signal is received
        /// </summary>
        /// <param name="node">The node to ask</param>
        public InterfaceInfo GetPowerSourceInterface(Node node)
        {
            PowerSchemeProductInfo data = _data.GetProductInfo(node.ProductInfo);
            return node.ProductInfo.Interfaces[data.AuxOutputInterfaceID];
        }

        /// <summary>
        /// Returns the aux power handler of the power source of a node
        /// </summary>
        /// <param name="node">The node to analyse</param>
        /// <returns>The aux power handler</returns>
        public IAuxPowerHandler GetAuxHandler(Node node)
        {
            PowerSourceInfo nodeSource = GetNodeSource(node);
            if (nodeSource == null)
            {
                return null;
            }
            // Hub sources take the handler from the hub product, and direct sources take it from
            // the node's product. A node without an assigned source has no handler.
            var nodeSourceProduct = nodeSource.HubProduct ?? nodeSource.Node.ProductInfo;
            return _data.GetProductInfo(nodeSourceProduct).AuxHandler;
        }

        /// <summary>
        /// Applies the calculator if a node changed a property
        /// </summary>
        /// <param name="change"></param>
        /// <param name="context"></param>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            var node = change.Node;
            // A zone change does not alter this node's own current. It asks each aux-capable node
            // in its scope to let the node connected to its aux output recompute through
            // ZoneChanged, then pushes that result down.
            if (change.PropertyId == FireModelDefinitions.ZoneUserDefinedProperty
                || change.PropertyId == FireModelDefinitions.ZonePredefinedProperty)
            {
                /* Special treatment because we do not provide self reference
                  * We are calculated before the node's aux is calculated, no need to update anything unless we are a provider */
                GetScoped(node, out var _).ForEach(s =>
                {
                    var data = _data.GetProductInfo(s.ProductInfo);
                    Connection auxCon = s.Connections[data.AuxOutputInterfaceID];
                    // Only the first node on the aux output is treated as the supplier. An empty
                    // connection is skipped.
                    if (auxCon.Nodes.Count > 0)
                    {
                        var remote = auxCon.Nodes[0];
                        var newData = _data.GetProductInfo(remote.ProductInfo).AuxHandler.ZoneChanged(remote, auxCon.InterfaceInfo, s);
                        PropagateDown(remote, newData);
                    }
                });
            }
            else
            {
                // Any other subscribed property, such as Count or the current override,
                // recalculates the node in full and propagates the difference.
                var newData = CalculateNode(node);
                PropagateDown(node, newData);
            }
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            PowerSchemeProductInfo data = _data.GetProductInfo(change.Node.ProductInfo);
            var primaryIface = change.Interface.Id == data.PrimaryOutputInterfaceID;
            // This is the output that the changed node supplies, not its own input. It also stores
            // a calculation when none exists yet.
            var outputData = GetOutputCurrent(change.Node);	// we don't want the input, we want to propagate the output

            // assuming the new nodes have no change properties yet...
            if (!change.Loading)
            {
                // On disconnect the same amount is sent as a negative value, so the remote node's
                // totals drop by exactly what was added on connect.
                if (!change.Connect)
                {
                    // negate the data
                    outputData = PowerSchemeCurrentData.Zero - outputData;
                }

                // if not loading -> Graphical
                PropagateDown(change.RemoteNode, change.Interface, change.Node, primaryIface ? outputData.PrimaryLine : outputData.AuxLine);
            }
            // otherwise FinishLoading will calc everything...
        }

        #region Private Stuff

        /// <summary>
        /// Calculates a node
        /// </summary>
        /// <param name="node">The node to calculate</param>
        /// <returns>What the node needs</returns>
        /// <remarks>Implicitly considers children of <paramref name="node"/></remarks>
        private PowerSchemeCurrentData CalculateNode(Node node)
        {
            var data = _data.GetProductInfo(node.ProductInfo);
            return data.Handler.Calculate(node);
        }

        /// <summary>
        /// Feeds a current delta arriving from upNode over interfaceInfo into the handler of node,
        /// then passes the handler's new total further down.
        /// </summary>
        private void PropagateDown(Node node, InterfaceInfo interfaceInfo, Node upNode, PowerSchemeCurrent data)
        {
            var newData = _data.GetProductInfo(node.ProductInfo).Handler.Add(node, interfaceInfo, upNode, data);
            PropagateDown(node, newData);
        }

        /// <summary>
        /// Stores newData as the node's calculation and forwards only the difference from the
        /// previous value along each output line. The old value is read first, so GetOutputCurrent
        /// may calculate and store a baseline before it is overwritten. Example: old AuxLine 40,
        /// new 55, so only 15 is sent to the aux connection.
        /// </summary>
        private void PropagateDown(Node node, PowerSchemeCurrentData newData)
        {
            var oldData = GetOutputCurrent(node);
            var data = _data.GetProductInfo(node.ProductInfo);

            // Must be set before recursing so that the downstream handlers and any repeated
            // GetOutputCurrent calls see the new value instead of recalculating.
            node.PropertyBag.SetProperty(FireModelDefinitions.PowerNodeCalculationProperty, newData);

            /* Transmission production check*/
            var delta = newData.AuxLine - oldData.AuxLine;
            // Aux changes go only to the first connected node of the aux output interface. A zero
            // delta stops the recursion there.
            if (delta != PowerSchemeCurrent.Zero && data.AuxOutputInterfaceID != -1)
            {
                var conns = node.Connections[data.AuxOutputInterfaceID].Nodes;
                if (conns.Any())
                {
                    PropagateDown(conns.First(), node.ProductInfo.Interfaces[data.AuxOutputInterfaceID], node, delta);
                }
            }
            delta = newData.PrimaryLine - oldData.PrimaryLine;
            if (data.PrimaryOutputInterfaceID != -1)
            {
                // A SingularPowerHandler is passed on even when the delta is zero, so its
                // downstream node still runs Add with the upstream node.
                if (delta != PowerSchemeCurrent.Zero || data.Handler is SingularPowerHandler)
                {
                    var conns = node.Connections[data.PrimaryOutputInterfaceID].Nodes;
                    if (conns.Any())
                    {
                        PropagateDown(conns.First(), node.ProductInfo.Interfaces[data.PrimaryOutputInterfaceID], node, delta);
                    }
                }
            }
        }

        /// <summary>
        /// Subscibes to necessary stuff
        /// </summary>
        /// <param name="helper">This helper.</param>
        /// <param name="change">The change.</param>
        private void Subscribe(IModelHelper helper, IRuntimeChangeController change)
        {
            // Subscribes only to connection changes on interfaces that carry power transmission,
            // with each interface id registered once.
            var products = helper.AllProducts.Where(s => s.Interfaces.Values.Any(r => _data.IsPowerTransmission(r))).ToList();
            var productIds = new HashSet<int>(products.Select(s => s.Id));

            change.SubscribePropertyChanged("Count", this);
            change.SubscribePropertyChanged(FireModelDefinitions.PowerSchemeCurrentOverride, this);
            change.SubscribePropertyChanged(FireModelDefinitions.ZonePredefinedProperty, this);
            change.SubscribePropertyChanged(FireModelDefinitions.ZoneUserDefinedProperty, this);
            products.SelectMany(s => s.Interfaces.Values.Where(r => _data.IsPowerTransmission(r))).Select(s => s.Id).Distinct().ToList().ForEach(s =>
            {
                change.SubscribeConnectionChanged(s, this);
            });
        }

        /// <summary>
        /// Returns the parent of a node that is logically a parent (=TrueParent or TemporaryParent) #4926 
        /// </summary>
        /// <param name="node">The node to analyse</param>
        /// <param name="interfaceToParent">The interface to the parent</param>
        /// <returns>Parent</returns>
        private Node GetParent(Node node, out InterfaceInfo interfaceToParent)
        {
            // A node without a true parent falls back to its temporary parent. A null result ends
            // the walk in GetSources.
            var parent = _helper.GetParent(node, out interfaceToParent);
            if (parent is null)
            {
                parent = node.TemporaryParent;
            }
            return parent;
        }
        #endregion
    }
}
