using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// Base class for FPP calculators
/// </summary>
internal class FppCalculatorBase
{
    protected readonly IModelHelper _modelHelper;
    protected readonly IRuntimeHelper _runtimeHelper;
    private readonly ILocalizedRules _localizedRules;
    private readonly int _batteryPairToHousingId;

    /// <summary>
    /// Initializes a new instance of the class <see cref="FppCalculatorBase"/>.
    /// </summary>
    /// <param name="modelHelper">Model helper instance.</param>
    /// <param name="runtimeHelper">Runtime helper instance.</param>
    /// <param name="localizedRules">Localized rules instance.</param>
    protected FppCalculatorBase(IModelHelper modelHelper, IRuntimeHelper runtimeHelper, ILocalizedRules localizedRules)
    {
        _modelHelper = modelHelper;
        _runtimeHelper = runtimeHelper;
        _localizedRules = localizedRules;

        // The battery-pair interface ID is resolved once here; every later battery lookup and
        // connection uses this cached value.
        _batteryPairToHousingId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.BatteryPairToHousing);
    }

    /// <summary>
    /// Gets or sets ID of interface IFppTiModuleToLoop.
    /// </summary>
    protected int FppTIModuleToLoopId { get; set; }

    /// <summary>
    /// Gets or sets the ID of interface FppPowerOfPanel.
    /// </summary>
    protected int FppPowerOfPanelId { get; set; }

    /// <summary>
    /// Gets or sets ID of interface IFppToPanel.
    /// </summary>
    protected int FppToPanelId { get; set; }

    /// <summary>
    /// Gets or sets ID of interface IFppToTiModule.
    /// </summary>
    protected int FppTIModuleToFppId { get; set; }

    /// <summary>
    /// Gets or sets ID of interface IFppToBatteryPair.
    /// </summary>
    protected int FppToBatteryPairId { get; set; }

    /// <summary>
    /// Gets or sets ID of interface IFppAuxOutputToFpp.
    /// </summary>
    protected int FppAuxOutputToFppId { get; set; }

    /// <summary>
    /// Gets or sets the value indicating the product info for FPP.
    /// </summary>
    protected ProductInfo FppProduct { get; set; }

    /// <summary>
    /// Gets or sets the value indicating the product info for TI module.
    /// </summary>
    protected ProductInfo TiProduct { get; set; }

    /// <summary>
    /// Gets or sets the value indicating the product info for Fpp battery pair.
    /// </summary>
    protected ProductInfo FppBatteryPair { private get; set; }

    /// <summary>
    /// Gets or sets the ID value indicating all Loops that can be connected to fpp .
    /// </summary>
    protected int[] LoopProductIds { get; set; }

    /// <summary>
    /// Check localized rules valid or not
    /// </summary>
    /// <returns>True or false</returns>
    protected bool LocalizedRuleApplies()
    {
        // The rule name is matched exactly, so it must stay identical to the name under which the
        // localized rule is registered.
        return _localizedRules.IsValid("Vde0833_Dedication");
    }

    /// <summary>
    /// Ensures that every FPP is connected with a battery pair.
    /// </summary>
    /// <param name="fpps">The FPPs to be checked.</param>
    /// <param name="ctx">Generation information</param>
    protected void EnsureBatteries(List<Node> fpps, SearchContext ctx)
    {
        fpps.ForEach(fpp =>
        {
            // A battery pair is created only for FPPs that have none, so calling this again adds
            // no second pair to an FPP that already has one.
            if (fpp.Connections[_batteryPairToHousingId].Nodes.Count == 0)
            {
                _runtimeHelper.CreateNewAndConnect(FppBatteryPair, 1, FppBatteryPair.Interfaces[_batteryPairToHousingId], fpp, ctx);
            }
        });
    }

    /// <summary>
    /// Creates the FPP
    /// </summary>
    /// <param name="panel">Panel node where to create the FPP.</param>
    /// <param name="ctx">Generation information.</param>
    /// <returns>The Node of the new created FPP.</returns>
    protected Node CreateFPP(Node panel, SearchContext ctx)
    {
        // The FPP is attached to the panel through the FPP-to-panel interface, so FppProduct and
        // FppToPanelId must be set before this is called.
        Node fpp = _runtimeHelper.CreateNewAndConnect(FppProduct, 1, FppProduct.Interfaces[FppToPanelId], panel, ctx);
        // This flag marks the FPP as created by the calculation rather than placed by the user.
        fpp.CalculatedNode = true;
        return fpp;
    }

    /// <summary>
    /// Removes FPP node.
    /// </summary>
    /// <param name="node">FPP node to be removed.</param>
    /// <param name="ctx">Generation information.</param>
    protected void RemoveFPP(Node node, SearchContext ctx)
    {
        // The TI module is removed before the FPP itself, while the FPP's connection to it can
        // still be read.
        Node tI = GetTI(node);
        if (tI != null)
        {
            _runtimeHelper.Remove(tI, ctx);
        }

        _runtimeHelper.Remove(node, ctx);
    }

    /// <summary>
    /// Gets the TI connected to a FPP node.
    /// </summary>
    /// <param name="node">FPP node.</param>
    /// <returns>TI node connected to the FPP node.</returns>
    protected Node GetTI(Node node)
    {
        // Returns null when no TI is connected, and RemoveFPP relies on that.
        return node.Connections[FppTIModuleToFppId].Nodes.FirstOrDefault();
    }

    protected Node GetLoop(Node node)
    {
        // Unlike GetTI, this throws when no loop is connected, so callers must make sure a loop
        // connection exists.
        return node.Connections[FppTIModuleToLoopId].Nodes.First();
    }

    /// <summary>
    /// Finds the Loop for a give FPP.
    /// </summary>
    /// <param name="fpp">The fire panel.</param>
    /// <param name="loops">List off loops in the project.</param>
    protected void FindLoop(IFppRepresentation fpp, List<Node> loops)
    {
        List<Node> connectedDeviceNodes = fpp.Auxs
            .SelectMany(s => s.Assigned)
            .Select(s => s.Node)
            .ToList();

        Node last = null;
        HashSet<Node> nodeLoops = new();

        foreach (Node node in connectedDeviceNodes)
        {
            // This skips only back-to-back repeats of the same node. Later repeats are harmless
            // because the set already removes duplicates.
            if (node == last)
            {
                continue;
            }

            last = node;

            _modelHelper.GetScopedParents(node).Where(s => IsLoop(s))
                .ForEach(s =>
                {
                    nodeLoops.Add(s);
                });
        }

        if (nodeLoops.Count > 0)
        {
            // The chosen loop follows the order of the loops list, not the order of the devices.
            // This throws if none of the project loops is among the devices' parents.
            fpp.Loop = loops.First(s => nodeLoops.Contains(s));
        }
        else
        {
            // When no assigned device sits under a loop, the first project loop is used. An empty
            // loops list throws here.
            fpp.Loop = loops[0];
        }
    }

    protected bool IsLoop(Node node)
    {
        // A node counts as a loop only when its product ID appears in LoopProductIds, so that list
        // must be filled before FindLoop runs.
        return LoopProductIds.Any(id => id == node.ProductInfo.Id);
    }
}
