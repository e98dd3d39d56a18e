/*
 * Flags LSN modules on a 1200-panel limit interface that exceed the allowed count, and keeps an
 * information message on the panel stating the current limit. The limit is 2 when the root's FPA
 * firmware is legacy, otherwise the interface multiplicity. Connecting through SatisfyBacklog,
 * disconnecting and firmware changes all call RefreshErrors for the affected panel hosts. Firmware
 * changes also renew the info message. The warning is keyed by ErrorSourceId and the info message
 * by InfoSourceId, so each can be cleared without touching the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// Validation of LSN module number of the panels
///     - of the 1200 panel
/// </summary>
internal class LsnLimitInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeChangePropertyObserver, IRuntimeInterfaceDisconnectingBehavior
{
    /// <summary>
    /// Maximum LSN's supported in legacy version 1200 panel
    /// </summary>
    public const int MaximumLsnInLegacy1200Panel = 2;

    private const string ErrorSourceId = "LsnLimitInterfaceBehaviorError";

    private const string InfoSourceId = "LsnLimitInterfaceBehaviorInfo";

    private readonly IRuntimeHelper _runtimeHelper;

    private readonly IModelErrorRegister _modelErrorRegister;

    private readonly IModelHelper _helper;
    private readonly ILocalizationService _localizationService;
    private readonly IProductNameHander _productNameHander;

    /// <summary>
    /// Interface ids are resolved by name once in the constructor and used to index Connections on
    /// each node.
    /// </summary>
    private readonly int _panelToSystem;

    private readonly int _panelTypeToPanel;
    private readonly int _limitLsnToPanel1200;

    public LsnLimitInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IRuntimeChangeController changeController, IModelHelper helper, ILocalizationService localizationService, IProductNameHander productNameHander)
    {
        _runtimeHelper = runtimeHelper;
        _modelErrorRegister = modelErrorRegister;
        _helper = helper;
        _localizationService = localizationService;
        _productNameHander = productNameHander;
        // Only firmware changes are observed, because the firmware decides whether the legacy
        // limit applies.
        changeController.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);
        _panelToSystem = helper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
        _panelTypeToPanel = helper.GetInterfaceIdByName(FireModelDefinitions.PanelTypesToPanel);
        _limitLsnToPanel1200 = helper.GetInterfaceIdByName(FireModelDefinitions.LimitLsnToPanel1200);
    }

    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
        ArgumentChecker.ThrowIfNullFast(interfaceInfo);
        // The detached module's warning is cleared first, because RefreshErrors only visits
        // modules still connected to the host.
        _modelErrorRegister.Unregister(node, "LsnLimitInterfaceBehaviorError");
        RefreshErrors(host);
    }

    /// <inheritdoc />
    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        Node node = change.Node;
        // change.Node is treated as the system root: every panel connected to it is mapped to its
        // first panel type node, and only those that carry the limit interface are kept.
        var enumerable = GetAffectedPanelTypes(node);
        enumerable.ForEach(delegate (Node panel)
        {
            RefreshErrors(panel);
            DisplayInfoMessageOfNewLimit(panel);
        });
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        // The return value is true whether or not a host was found; errors are only recomputed
        // after a real connection.
        Node available = _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);
        if (available != null)
        {
            _runtimeHelper.Connect(node, interfaceInfo, available, context);
            RefreshErrors(available);
        }

        return true;
    }

    private void RefreshErrors(Node host)
    {
        // Nodes not yet rooted in the model are skipped, so their connections and root properties
        // are not read.
        if (!host.IsRooted)
        {
            return;
        }

        var connection = host.Connections[_limitLsnToPanel1200];
        int capacity = GetCapacity(host);
        // Capacity counts module units, not nodes: each node adds its Count, so a node with Count
        // 2 alone fills a legacy limit of 2.
        int moduleUnits = connection.Nodes.Sum((Node d) => d.Count);
        if (moduleUnits <= capacity)
        {
            connection.Nodes.ForEach(delegate (Node s)
            {
                _modelErrorRegister.Unregister(s, "LsnLimitInterfaceBehaviorError");
            });
            return;
        }

        // Over the limit, modules are walked in set order with a running total; those that still
        // fit are cleared, and the one that crosses the limit and all after it are warned. Example
        // with limit 2 and counts 1, 1, 1: totals 1 and 2 pass, 3 gets the warning.
        HashSet<Node> hashSet = new HashSet<Node>(connection.Nodes);
        int runningCount = 0;
        foreach (Node item in hashSet)
        {
            runningCount += item.Count;
            if (runningCount <= capacity)
            {
                _modelErrorRegister.Unregister(item, "LsnLimitInterfaceBehaviorError");
                continue;
            }
            _modelErrorRegister.Register(item, null, "LsnLimitInterfaceBehaviorError", GetMessage(host, TextResources.Resources.MaximumModulesExceeded), ErrorTypes.Warning);

        }
    }

    private int GetCapacity(Node host)
    {
        // Firmware is read from the runtime root, so one setting applies to every panel in the
        // system.
        if (host.RuntimeContext.Runtime.Root.PropertyBag.PropertyEquals(FireModelDefinitions.FirmwareVersionFpa, FireModelDefinitions.FirmwareVersionFpaLegacy))
        {
            return MaximumLsnInLegacy1200Panel;
        }

        return host.Connections[_limitLsnToPanel1200].InterfaceInfo.Multiplicity;
    }

    private IEnumerable<Node> GetAffectedPanelTypes(Node system)
    {
        return from p in system.Connections[_panelToSystem].Nodes.Select((Node p) => p.Connections[_panelTypeToPanel].Nodes.FirstOrDefault())
               where p != null && p.Connections.ContainsKey(_limitLsnToPanel1200)
               select p;
    }

    private string GetMessage(Node host, string resource)
    {
        // Format arguments are {0} the localized panel type of the scoped parent, {1} the current
        // limit and {2} the common product name of the interface.
        var productName = _productNameHander.GetCommonName(host.Connections[_limitLsnToPanel1200].InterfaceInfo.Products, false);
        var capacity = GetCapacity(host);
        var panelType = _helper.GetScopedParentOrSelf(host).PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty);
        return string.Format(resource, _localizationService[panelType], capacity, productName);
    }

    private void DisplayInfoMessageOfNewLimit(Node panelSystem)
    {
        Node scopedParentOrSelf = _helper.GetScopedParentOrSelf(panelSystem);
        // Unregistering before registering keeps a single info message per panel when firmware
        // changes again.
        _modelErrorRegister.Unregister(scopedParentOrSelf, "LsnLimitInterfaceBehaviorInfo");
        string message = GetMessage(panelSystem, TextResources.Resources.MaxLsnInfoMessage);
        _modelErrorRegister.Register(scopedParentOrSelf, null, "LsnLimitInterfaceBehaviorInfo", message, ErrorTypes.Information);
    }
}
