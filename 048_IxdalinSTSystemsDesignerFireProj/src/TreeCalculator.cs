/*
 * Keeps three per-node running totals (LSN elements, detection points, and detectors and call
 * points) in step with the model as tree connections and the Count property change. The
 * constructor builds a per-product value table for each total and subscribes to connection changes
 * on every tree interface and to changes of Count. On a connection change, either a recursive sum
 * over the connected subtree or a difference is computed, and PropogateDown adds it to a node and
 * to every node reached through _helper.GetParent. Each node also carries an initialized flag per
 * total, which stops an initialized parent from being summed again.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Collections.Generic;
    using System.Linq;
    using Common.Model;
    using Foundation;

    /// <summary>
    /// Provides API to <see cref="TreeCalculator"/>
    /// </summary>
    internal class TreeCalculator : IRuntimeService, IRuntimeChangeConnectionObserver, IRuntimeChangePropertyObserver
    {
        private IModelHelper _helper;
        /// <summary>
        /// Per product Id, the number of LSN elements one unit takes. The multiplier attribute
        /// supplies the value, which defaults to 1.
        /// </summary>
        private Dictionary<int, int> _lsnElements;
        /// <summary>
        /// Per product Id, the integer detection points attribute. Products without it are absent
        /// and count only through their sub-nodes.
        /// </summary>
        private Dictionary<int, int> _detectionPoints;
        private Dictionary<int, int> _detectorsCallPoints;
        private readonly int _loopElementsMultiplierAttributeId;

        public TreeCalculator(IModelHelper helper, IRuntimeChangeController change)
        {
            _helper = helper;
            var products = _helper.AllProducts;
            _helper.TreeInterfaces.ForEach(s => change.SubscribeConnectionChanged(s, this));
            change.SubscribePropertyChanged("Count", this);
            var loopElementsToLoop = _helper.GetInterfaceIdByName(FireModelDefinitions.LoopElementsToLoop);
            _loopElementsMultiplierAttributeId = helper.GetAttributeId(FireModelDefinitions.LoopElementsMultiplierAttribute);
            var loopElementsInterfaces = new HashSet<int>
            {
                _helper.GetInterfaceIdByName(FireModelDefinitions.LoopElementsToLoop),
                _helper.GetInterfaceIdByName(FireModelDefinitions.FppTIModuleToLoopInterface),
                _helper.GetInterfaceIdByName(FireModelDefinitions.AdditionalLsnElementsToLoop)
            };
            // Takes the products on the three loop-element interfaces of the first product that
            // offers LoopElementsToLoop upward. First throws if there is none, and ToDictionary
            // throws if a product Id appears under two of these interfaces.
            var lsnElements = products.First(s => s.UpInterfaces.Any(r => r.Id == loopElementsToLoop)).UpInterfaces
                .Where(s => loopElementsInterfaces.Contains(s.Id)).SelectMany(s => s.Products);
            _lsnElements = lsnElements.ToDictionary(s => s.Id, GetLsnElementsMultiplier);

            var detectionPointsAttribute = helper.GetAttributeId(FireModelDefinitions.DetectionPointsAttribute);
            _detectionPoints =
                products.Where(s => s.Attributes.ContainsInt(detectionPointsAttribute)).Select(s =>
                {
                    s.Attributes.TryGet(detectionPointsAttribute, out int num);
                    return new {s.Id, num};
                }).ToDictionary(s => s.Id, s => s.num);
            var detectorsCallPointsAttribute = helper.GetAttributeId(FireModelDefinitions.DetectorsCallPointsAttribute);
            _detectorsCallPoints =
                products.Where(s => s.Attributes.ContainsInt(detectorsCallPointsAttribute)).Select(s =>
                {
                    s.Attributes.TryGet(detectorsCallPointsAttribute, out int num);
                    return new {s.Id, num};
                }).ToDictionary(s => s.Id, s => s.num);
        }

        /// <summary>
        /// LSN elements that one unit of the product takes on a loop; 0 for a product that is no
        /// loop element.
        /// </summary>
        public int GetLsnElementsCount(int productId)
        {
            return _lsnElements.TryGetValue(productId, out var count) ? count : 0;
        }

        /// <summary>
        /// Each total is processed on its own, with its own property, initialized flag and value
        /// table.
        /// </summary>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            var parent = change.Node;
            ProcessConnectionChanged(change, FireModelDefinitions.LsnElementsProperty, FireModelDefinitions.LsnElementsInitializedProperty, _lsnElements);
            ProcessConnectionChanged(change, FireModelDefinitions.DetectionPointsProperty, FireModelDefinitions.DetectionPointsInitializedProperty, _detectionPoints);
            ProcessConnectionChanged(change, FireModelDefinitions.SumDetectorsCallPointsProperty, FireModelDefinitions.DetectorsCallPointsInitializedProperty, _detectorsCallPoints);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // Changes made during initialization are ignored, so only later changes of Count move
            // the totals.
            if (change.Initialization)
            {
                return;
            }

            var node = change.Node;
            // Both values are unboxed as int, so Count must hold an int. For example, a change
            // from 3 to 5 gives a delta of 2.
            int delta = (int)change.NewValue - (int)change.OldValue;
            ProcessCountChanged(node, _lsnElements, FireModelDefinitions.LsnElementsProperty, delta);
            ProcessCountChanged(node, _detectionPoints, FireModelDefinitions.DetectionPointsProperty, delta);
            ProcessCountChanged(node, _detectorsCallPoints, FireModelDefinitions.SumDetectorsCallPointsProperty, delta);
        }

        private void ProcessConnectionChanged(RuntimeChangeConnection change, string property, string initProperty, Dictionary<int, int> dict)
        {
            var parent = change.Node;
            // A product whose per-unit value is 0 counts as 1 only while something is attached
            // through a non-down tree interface. Its value is recomputed and only the difference
            // is pushed up, for both connect and disconnect.
            if (dict.TryGetValue(change.RemoteNode.ProductInfo.Id, out int value) && value == 0)
            {
                int newValue = GetZeroValue(change.RemoteNode);
                int oldValue = change.RemoteNode.PropertyBag.GetProperty<int>(property);

                if (newValue == oldValue)
                {
                    return;
                }

                PropogateDown(change.RemoteNode, property, newValue - oldValue);
            }
            else if (change.Connect)
            {
                // An already initialized parent returns here without adding anything.
                if (parent.PropertyBag.GetProperty<bool>(initProperty))
                {
                    return;
                }

                // CalculateRecursively stores the sum on the parent and its subtree and marks them
                // initialized. The sum is then added along the remote node's GetParent chain.
                var sum = CalculateRecursively(parent, property, initProperty, dict);
                if (sum == 0)
                {
                    return;
                }

                PropogateDown(change.RemoteNode, property, sum);
            }
            else
            {
                // Clearing the flag makes a later connect recompute the parent. The parent's whole
                // stored total is then subtracted from the remote node and the nodes above it.
                parent.PropertyBag.SetProperty(initProperty, false);
                var parentTotal = parent.PropertyBag.GetProperty<int>(property);
                if (parentTotal != 0)
                {
                    PropogateDown(change.RemoteNode, property, -parentTotal);
                }
            }
        }

        /// <summary>
        /// Returns 1 if any node is attached through a tree interface that is not down-direction,
        /// and 0 otherwise.
        /// </summary>
        private int GetZeroValue(Node node)
        {
            return node.Connections.Values.Where(s =>
                !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree).SelectMany(
                s => s.Nodes).Any()
                ? 1
                : 0;
        }

        private int CalculateRecursively(Node node, string property, string initProperty, Dictionary<int, int> dict)
        {
            int sum = 0;
            if (dict.TryGetValue(node.ProductInfo.Id, out int value))
            {
                if (value == 0)
                {
                    sum = GetZeroValue(node);
                }
                else
                {
                    // The node's per-unit value is multiplied by Count, and the sums of its
                    // sub-nodes are added. For example, value 2, Count 3 and two sub-nodes giving
                    // 1 each yield 2*3+1+1 = 8.
                    sum = value * node.Count + node.Connections.Values.Where(s =>
                        !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree).SelectMany(s =>
                        s.Nodes).Sum(s => CalculateRecursively(s, property, initProperty, dict));
                }
            }
            else
            {
                // A node without a table entry adds nothing itself but passes on the sums of its
                // sub-nodes.
                sum = node.Connections.Values.Where(s => !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.IsTree).SelectMany(s => s.Nodes).Sum(s => CalculateRecursively(s, property, initProperty, dict));
            }

            // A zero sum leaves the stored property untouched, yet the node is still marked
            // initialized below.
            if (sum != 0)
            {
                node.PropertyBag.SetProperty(property, sum);
            }

            node.PropertyBag.SetProperty(initProperty, true);
            return sum;
        }

        /// <summary>
        /// Multiplies the product's per-unit value by the Count delta. For example, value 2 and
        /// delta 2 add 4. Products absent from the table are ignored.
        /// </summary>
        private void ProcessCountChanged(Node node, Dictionary<int, int> dict, string property, int delta)
        {
            if (dict.TryGetValue(node.ProductInfo.Id, out var value))
            {
                PropogateDown(node, property, value * delta);
            }
        }

        /// <summary>
        /// Adds delta to the property of the start node, then to each node returned by
        /// _helper.GetParent until it yields null. The interface info it outputs is not used.
        /// </summary>
        private void PropogateDown(Node parent, string property, int delta)
        {
            while (parent != null)
            {
                var currentValue = parent.PropertyBag.GetProperty<int>(property);
                parent.PropertyBag.SetProperty(property, currentValue + delta);
                parent = _helper.GetParent(parent, out InterfaceInfo interfaceInfo);
            }
        }

        /// <summary>
        /// A product without the multiplier attribute counts as one LSN element per unit.
        /// </summary>
        private int GetLsnElementsMultiplier(ProductInfo product)
        {
            if (!product.Attributes.TryGet(_loopElementsMultiplierAttributeId, out int multiplier))
            {
                return 1;
            }

            return multiplier;
        }
    }
}
