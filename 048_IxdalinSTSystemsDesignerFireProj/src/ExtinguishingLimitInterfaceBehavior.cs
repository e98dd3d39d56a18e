/*
 * A loop's extinguishing-system nodes on the extinguishing limit interface are counted, and a
 * blocking design error is registered when their summed Count exceeds the interface multiplicity
 * and the "Vde0833_Extinguishing" localized rule is valid. Connects, disconnects and property
 * changes never count directly; they only queue the affected loop on the runtime pipeline, which
 * later calls Calculate for it. A country change requeues the root's children that hold an
 * up-direction connection on the interface, but only when the rule's validity differs between the
 * old and new country. Each calculation either registers or unregisters the error, so it follows
 * the latest state.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Linq;
using DistributionActionTypes = Ixdalin.ST.SystemsDesigner.Common.Model.DistributionActionTypes;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class ExtinguishingLimitInterfaceBehavior : IRuntimeService, IRuntimeChangePropertyObserver, IRuntimeInterfaceBehavior, IPipelineCalculator, IRuntimeInterfaceDisconnectingBehavior
    {
        private readonly ILocalizedRules _localizedRules;
        private readonly IRuntime _runtime;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly IProductNameHander _productNameHandler;
        private readonly int _extinguishingLimitInterfaceId;

        public ExtinguishingLimitInterfaceBehavior(ILocalizedRules localizedRules, 
                                                   IModelErrorRegister modelErrorRegister, 
                                                   IModelHelper modelHelper, 
                                                   IProductNameHander productNameHandler,
                                                   IRuntimeChangeController runtimeChangeController,
                                                   IRuntime runtime,
                                                   IRuntimeHelper runtimeHelper)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _localizedRules = localizedRules;
            _runtime = runtime;
            _runtimeHelper = runtimeHelper;
            _modelErrorRegister = modelErrorRegister;
            _modelHelper = modelHelper;
            _productNameHandler = productNameHandler;
            _extinguishingLimitInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.ExtinguishingLimitInterface);

            // Country changes switch the rule on or off, while Count and the extinguishing flag
            // change the total, so all three can alter the outcome.
            runtimeChangeController.SubscribePropertyChanged(DynamicPropertyBag.KnownPropertyIds.ProjectCountry, this);
            runtimeChangeController.SubscribePropertyChanged(DynamicPropertyBag.KnownPropertyIds.Count, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.ExtinguishingSystemProperty, this);
        }
        
        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            
            if (!node.IsRooted) 
            {
                return true;
            }

            // Unlike the scoped-parent search used for other limits, the loop here is the direct
            // parent. When there is none, the node is not connected but the backlog still counts
            // as satisfied.
            Node loop = _modelHelper.GetParent(node);

            if (loop != null)
            {
                _runtimeHelper.Connect(node, interfaceInfo, loop, context, -1);
                _runtime.AddToPipeline(this, loop);
            }

            return true;
        }
        
        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            // Only the host is queued; the recount in Calculate runs later and no longer sees the
            // disconnected node.
            _runtime.AddToPipeline(this, host);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            
            if (change.PropertyId == DynamicPropertyBag.KnownPropertyIds.ProjectCountry)
            {
                // The loops are requeued only when the rule flips between the old and new country,
                // since otherwise the outcome cannot change.
                if (RuleApplies((string) change.OldValue) != RuleApplies((string) change.NewValue))
                {
                    // Only the root's direct children are scanned, and the filter on the up
                    // direction selects nodes acting as loops rather than products attached to
                    // one.
                    _modelHelper.GetChildren(_runtime.Root)
                                .Where(p => p.Connections.Values.Any(c => !c.InterfaceInfo.IsDownDirection && c.InterfaceInfo.Id == _extinguishingLimitInterfaceId)).ForEach(loop => _runtime.AddToPipeline(this, loop));
                }
            }
            else
            {
                // For a Count or extinguishing flag change, the nodes on the changed node's first
                // connection on this interface are queued as its loops. A node without that
                // connection queues nothing.
                var loops = change.Node.Connections.Values.FirstOrDefault(c => c.InterfaceInfo.Id == _extinguishingLimitInterfaceId)?.Nodes;

                loops?.ForEach(loop => _runtime.AddToPipeline(this, loop));
            }
        }

        public void Calculate(Node node, SearchContext context)
        {
            // Calculate requires that the node holds a connection on the extinguishing limit
            // interface, which the indexers below read directly.
            int numberOfChildren = NumberOfExtinguishingChildren(node);
            int limit = GetLimit(node);
            ProcessLimit(node, numberOfChildren, limit);
        }

        private int NumberOfExtinguishingChildren(Node node)
        {
            // Only nodes flagged with ExtinguishingSystemProperty count, and each contributes its
            // Count. For example, flagged nodes with Count 2 and 1 plus an unflagged node with
            // Count 3 give 3.
            return node.Connections[_extinguishingLimitInterfaceId].Nodes
                .Where(n => n.PropertyBag.GetProperty<bool>(FireModelDefinitions.ExtinguishingSystemProperty))
                .Sum(n => n.Count);
        }

        private int GetLimit(Node node)
        {
            int limit = node.Connections[_extinguishingLimitInterfaceId].InterfaceInfo.Multiplicity;
			
            // A multiplicity of -1 becomes int.MaxValue, so no total can exceed it and no error is
            // raised.
            return limit == -1 ? int.MaxValue : limit;
        }

        private void ProcessLimit(Node node, int numberOfElements, int limit)
        {
            // When the rule is not valid for the current country, the else branch removes any
            // earlier error even if the total is over the limit.
            if (numberOfElements > limit && RuleApplies())
            {
                AddError(node, limit);
            }
            else
            {
                RemoveError(node);
            }
        }

        private void AddError(Node node, int limit)
        {
            // The product name comes from the first connected node, whether or not it is flagged
            // as an extinguishing system.
            Node product = node.Connections[_extinguishingLimitInterfaceId].Nodes.First();
            string productName = _productNameHandler.GetNameByAspects(product, DynamicPropertyBag.KnownPropertyIds.Category);
            // The placeholders are {0} for the product name, {1} for the ExtinguishingSystem text
            // and {2} for the limit. The class name string serves as the register key for adding
            // and removing the error.
            string message = string.Format(Resources.LimitExtinguishingError, productName, Resources.ExtinguishingSystem, limit);
            _modelErrorRegister.Register(node, null, "ExtinguishingLimitInterfaceBehavior", message, ErrorTypes.Design, null, DistributionActionTypes.Blockage);
        }

        private void RemoveError(Node node)
        {
            _modelErrorRegister.Unregister(node, "ExtinguishingLimitInterfaceBehavior");
        }

        private bool RuleApplies()
        {
            // This overload checks the rule with no country passed, while the overload below
            // checks it for a given country during country changes.
            return _localizedRules.IsValid("Vde0833_Extinguishing");
        }

        private bool RuleApplies(string country)
        {
            return _localizedRules.IsValid("Vde0833_Extinguishing", country);
        }
    }
}
