/*
 * Flags a node for a redundant extinguishing loop once the extinguishing children connected over
 * the redundancy interface reach that interface's multiplicity and the localized extinguishing
 * rule applies. Connections, disconnections and changes to country, Count or the extinguishing
 * flag don't recalculate on the spot; they queue the affected node in the runtime pipeline, which
 * later calls Calculate. Calculate sums the children and sets or clears the NeedsRedundancy flags
 * and the matching registered error together.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

public class ExtinguishingRedundancyInterfaceBehavior : IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeChangePropertyObserver,
    IPipelineCalculator, IRuntimeInterfaceDisconnectingBehavior
{
    private readonly ILocalizedRules _localizedRules;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IModelHelper _modelHelper;
    private readonly IRuntime _runtime;
    private readonly IRuntimeHelper _runtimeHelper;

    /// <summary>
    /// Resolved once by name in the constructor; every connection lookup below matches on this id.
    /// </summary>
    private readonly int _loopRedundancyInterfaceId;

    public ExtinguishingRedundancyInterfaceBehavior(ILocalizedRules localizedRules, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController, IRuntime runtime, IRuntimeHelper runtimeHelper)
    {
        ArgumentChecker.ThrowIfNullFast(modelHelper);
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
        _localizedRules = localizedRules;
        _runtime = runtime;
        _runtimeHelper = runtimeHelper;
        _modelErrorRegister = modelErrorRegister;
        _modelHelper = modelHelper;
        _loopRedundancyInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.ExtinguishingRedundancyInterface);
        // A country change can switch the rule on or off, while Count and the extinguishing flag
        // change the sum that Calculate compares, so all three lead to a recalculation.
        runtimeChangeController.SubscribePropertyChanged("ProjectCountry", this);
        runtimeChangeController.SubscribePropertyChanged("Count", this);
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.ExtinguishingSystemProperty, this);
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        // Only a rooted node with a model parent is connected and its parent queued, yet true is
        // returned in every case.
        if (node.IsRooted)
        {
            var parent = _modelHelper.GetParent(node);
            if (parent != null)
            {
                var num = -1;
                _runtimeHelper.Connect(node, interfaceInfo, parent, context, num);
                _runtime.AddToPipeline(this, parent);
            }
        }

        return true;
    }

    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
        // Losing a connected node changes the host's sum, so the host is queued for recalculation.
        _runtime.AddToPipeline(this, host);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        if (change.PropertyId == "ProjectCountry")
        {
            // Nothing is queued when both countries give the same answer, since no result could
            // change.
            var oldRuleActive = RuleApplies((string)change.OldValue);
            var newRuleActive = RuleApplies((string)change.NewValue);
            if (oldRuleActive != newRuleActive)
            {
                // Every child of the root with an upward connection on the redundancy interface
                // depends on the rule, so each one is queued.
                var loops = _modelHelper.GetChildren(_runtime.Root).Where(p =>
                    p.Connections.Values.Any(c => !c.InterfaceInfo.IsDownDirection && c.InterfaceInfo.Id == _loopRedundancyInterfaceId));
                loops.ForEach(loop =>
                {
                    _runtime.AddToPipeline(this, loop);
                });
            }
        }
        else if (change.Node.Connections.Values.FirstOrDefault(c => c.InterfaceInfo.Id == _loopRedundancyInterfaceId)?.Nodes is { } loopNodes)
        {
            // For Count or extinguishing changes, the nodes on the changed node's first connection
            // over this interface are queued; with no such connection nothing happens.
            loopNodes.ForEach(loop =>
            {
                _runtime.AddToPipeline(this, loop);
            });
        }
    }

    public void Calculate(Node node, SearchContext context)
    {
        // Example: multiplicity 2 and children with Count 1 and 3, both marked extinguishing, give
        // 4 >= 2, so the node is flagged if the rule applies; a child not marked extinguishing
        // adds nothing.
        var extinguishingLoops = NumberOfExtinguishingChildren(node);
        var redundancyThreshold = RedundancyThreshold(node);

        ProcessRedundancy(node, extinguishingLoops, redundancyThreshold);
    }

    private int NumberOfExtinguishingChildren(Node node)
    {
        return node.Connections[_loopRedundancyInterfaceId]
            .Nodes.Where(n => n.PropertyBag.GetProperty<bool>(FireModelDefinitions.ExtinguishingSystemProperty)).Sum(n => n.Count);
    }

    private int RedundancyThreshold(Node node)
    {
        var multiplicity = node.Connections[_loopRedundancyInterfaceId].InterfaceInfo.Multiplicity;
        // Multiplicity -1 is read as no limit, and int.MaxValue keeps such a node from being
        // flagged in practice.
        return multiplicity != -1 ? multiplicity : int.MaxValue;
    }

    private void ProcessRedundancy(Node node, int numberOfElements, int threshold)
    {
        // Failing either condition clears any earlier flag and error, so a recalculation undoes a
        // stale recommendation.
        if (numberOfElements >= threshold && RuleApplies())
        {
            MakeRedundant(node);
        }
        else
        {
            RemoveRedundancy(node);
        }
    }

    private void RemoveRedundancy(Node node)
    {
        node.PropertyBag.SetProperty("NeedsRedundancy", false);
        node.PropertyBag.SetProperty(FireModelDefinitions.NeedsRedundancyLSN, false);
        _modelErrorRegister.Unregister(node, "NeedsRedundancy");
    }

    private void MakeRedundant(Node node)
    {
        // The error is registered only when the flag goes from false to true, so repeated
        // calculations don't register it again.
        if (!node.PropertyBag.GetProperty<bool>("NeedsRedundancy"))
        {
            var name = node.PropertyBag.GetProperty<string>("GivenName");
            var message = string.Format(Resources.SwitchToRedundantLoopExtinguishing, name, FireModelDefinitions.Vde0833NormName);
            _modelErrorRegister.Register(node, null, "NeedsRedundancy", message,
                ErrorTypes.Recommendation | ErrorTypes.Compliance);
        }

        node.PropertyBag.SetProperty("NeedsRedundancy", true);
        node.PropertyBag.SetProperty(FireModelDefinitions.NeedsRedundancyLSN, true);
    }

    private bool RuleApplies()
    {
        return _localizedRules.IsValid("Vde0833_Extinguishing");
    }

    /// <summary>
    /// Same rule key checked for an explicit country, so old and new project country can be
    /// compared before the change takes effect.
    /// </summary>
    private bool RuleApplies(string country)
    {
        return _localizedRules.IsValid("Vde0833_Extinguishing", country);
    }
}
