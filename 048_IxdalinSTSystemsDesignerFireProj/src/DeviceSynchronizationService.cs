/*
 * Flags devices whose synchronization group clashes with a sibling's, registering a model error on
 * each such node and clearing it once the clash is gone. The constructor parses each product's
 * SynchronizationGroup attribute into a group number and a list of incompatible groups, caches
 * them by product id and subscribes to connection changes. Each change goes either to the product
 * path, which works out the parent whose children must agree, or to the parent path, which
 * rechecks the children of a newly connected node. Both paths end in CheckChildrenSynchronization,
 * which checks each cached sibling against the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class DeviceSynchronizationService : IRuntimeService, IRuntimeChangeConnectionObserver
    {
        private const string DeviceSynchronizationError = "DeviceSynchronizationError";
        /// <summary>
        /// Keyed by product id and holding only products that carry the SynchronizationGroup
        /// attribute, so ContainsKey doubles as the test for whether a node takes part in
        /// synchronization.
        /// </summary>
        private readonly Dictionary<int, SynchronizationGroup> _cache = new Dictionary<int, SynchronizationGroup>();
        private readonly IModelHelper _helper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IProductNameHander _productNameHander;
        private readonly string _errorMessage;
        private readonly int _loopElementsToLoopId;

        public DeviceSynchronizationService(
            IRuntimeChangeController runtimeChangeController,
            IModelHelper helper,
            IModelErrorRegister modelErrorRegister,
            IProductNameHander productNameHander,
            ILocalizationService localizationService)
        {
            ArgumentChecker.ThrowIfNullFast(helper);
            ArgumentChecker.ThrowIfNullFast(localizationService);

            _helper = helper;
            _productNameHander = productNameHander;
            _modelErrorRegister = modelErrorRegister;
            var synchronizationGroupAttribute = _helper.GetAttributeId("SynchronizationGroup");
            _errorMessage = localizationService[DeviceSynchronizationError];
            _loopElementsToLoopId = _helper.GetInterfaceIdByName(FireModelDefinitions.LoopElementsToLoop);

            // Only products with the attribute are cached; products without it are never checked
            // and never block others.
            var productInfos = _helper.AllProducts
                .Where(p => p.Attributes.ContainsString(synchronizationGroupAttribute)).ToList();
            productInfos.ForEach(s =>
            {
                var value = s.Attributes[synchronizationGroupAttribute];
                _cache.Add(s.Id, ParseGroups(value));
            });

            // One subscription per distinct model id reached through each product's first tree
            // down-interface, so products sharing a model subscribe once.
            productInfos.Select(i => i.DownInterfaces.First(d => d.IsTree).Model.Id).Distinct().ForEach(i => { runtimeChangeController.SubscribeConnectionChanged(i, this); });
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            // The product path needs a cached product whose remote end is rooted; every other
            // change, including changes on plain parents, takes the parent path.
            if (_cache.ContainsKey(change.Node.ProductInfo.Id) && change.RemoteNode.IsRooted)
            {
                CheckSyncWhenProductIsUpdated(change);
            }
            else
            {
                CheckSyncWhenParentIsUpdated(change);
            }
        }

        private void CheckSyncWhenProductIsUpdated(RuntimeChangeConnection change)
        {
            // The remote node is the default parent; it is moved up one level when neither node is
            // rooted nor scoped, or to the scoped parent's parent when the node is rooted inside a
            // scope.
            var parent = change.RemoteNode;

            var scopedParent = _helper.GetScopedParentOrSelf(change.Node);
            if (!change.Node.IsRooted && scopedParent == null)
            {
                parent = _helper.GetParent(change.RemoteNode);
            }
            else if (change.Node.IsRooted && scopedParent != null)
            {
                parent = _helper.GetParent(scopedParent);
            }

            CheckChildrenSynchronization(parent);
        }

        private void CheckSyncWhenParentIsUpdated(RuntimeChangeConnection change)
        {
            // Disconnections are ignored here, so only a connect triggers a recheck of the node's
            // synchronized children.
            if (change.Connect)
            {
                _helper.GetChildren(change.Node).Where(n => _cache.ContainsKey(n.ProductInfo.Id)).ForEach(
                    n =>
                    {
                        // Every synchronized child rechecks its parent's whole child list, so
                        // siblings under one parent are checked once per such child.
                        var parent = _helper.GetParent(n);
                        CheckChildrenSynchronization(parent);
                    });
            }
        }

        private void CheckChildrenSynchronization(Node parent)
        {
            var children = LineChildren(parent);
            children.ForEach(child => { CheckNodeCompatibility(child, children); });
        }

        private IReadOnlyList<Node> LineChildren(Node parent)
        {
            // Under a loop, children attached as control line clients (either kind) are left out,
            // so they are not compared with the devices on the loop itself.
            if (parent.Connections.TryGetValue(_loopElementsToLoopId, out _))
            {
                return _helper.GetChildren(parent)
                    .Where(s => !s.Connections.ContainsKey(_helper.GetInterfaceIdByName(FireModelDefinitions.ControlLineClients)))
                    .Where(s => !s.Connections.ContainsKey(_helper.GetInterfaceIdByName(FireModelDefinitions.ControlLineNZMClients)))
                    .Where(s => _cache.ContainsKey(s.ProductInfo.Id)).ToList();
            }

            return _helper.GetChildren(parent).Where(s => _cache.ContainsKey(s.ProductInfo.Id)).ToList();
        }

        private void CheckNodeCompatibility(Node node, IReadOnlyList<Node> brothers)
        {
            if (!IsNodeCompatibleWithBrothers(node, brothers))
            {
                var currentNodeParent = _helper.GetScopedParentOrSelf(node);
                var topParent = _helper.GetParent(currentNodeParent);
                // The error text names the scoped parent's own parent, formatted into the
                // localized message.
                _modelErrorRegister.Register(node, null, nameof(DeviceSynchronizationService), string.Format(_errorMessage, GetDisplayName(topParent)));
            }
            else
            {
                // Unregistering on success keeps the registered error in step with the latest
                // check, clearing any error left by an earlier clash.
                _modelErrorRegister.Unregister(node, nameof(DeviceSynchronizationService));
            }
        }

        private bool IsNodeCompatibleWithBrothers(Node node, IReadOnlyList<Node> brothers)
        {
            // Siblings of the same product are dropped, so two devices of one product never
            // conflict with each other.
            var onlyBrothers = brothers.Where(n => n.ProductInfo.Id != node.ProductInfo.Id).ToList();
            var nodeGroups = _cache[node.ProductInfo.Id];

            for (var i = 0; i < onlyBrothers.Count; i++)
            {
                // The check runs one way: it asks whether a sibling lists this node's group as
                // incompatible, not the reverse. Example: node group 3, sibling incompatible list
                // [1,3] gives false.
                if (_cache[onlyBrothers[i].ProductInfo.Id].IncompatibleGroups.Contains(nodeGroups.Group))
                {
                    return false;
                }
            }

            return true;
        }

        private SynchronizationGroup ParseGroups(string value)
        {
            // Example: "3:1,2" has the colon at index 1, so incompatibleStart is 2 and the length
            // is 5 - 2 = 3, giving Group 3 and IncompatibleGroups [1, 2].
            var incompatibleStart = value.IndexOf(":", StringComparison.Ordinal) + 1;
            var incompatibleLength = value.Length - incompatibleStart;
            return new SynchronizationGroup
            {
                Group = int.Parse(value.Substring(0, value.IndexOf(":", StringComparison.Ordinal))),
                IncompatibleGroups = value.Substring(incompatibleStart, incompatibleLength).Split(',').Select(int.Parse).ToList()
            };
        }

        private string GetDisplayName(Node node)
        {
            var currentNodeDesignator = _productNameHander.GetNameByAspects(node, new[] { "Category" });
            // When the node has no Category name, the parent's Category name is used instead.
            if (!string.IsNullOrWhiteSpace(currentNodeDesignator))
            {
                return currentNodeDesignator;
            }

            return _productNameHander.GetNameByAspects(_helper.GetParent(node), new[] { "Category" });
        }

        private class SynchronizationGroup
        {
            public SynchronizationGroup()
            {
                IncompatibleGroups = new List<int>();
            }

            public int Group { get; set; }

            public List<int> IncompatibleGroups { get; set; }
        }
    }
}
