/*
 * Keeps an info-level warning on the system root when CAN networking, a remote-service device and
 * either several panels or a panel keypad occur together. Changes to network technology or panel
 * type, and connections on the panel-to-system, networking-extension and panel-interface-to-panel
 * interfaces, all lead to RefreshErrors. That method works on the runtime root whatever node
 * changed. It removes the warning first and registers it again only when all three checks pass, so
 * the warning is recomputed from scratch on each event.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class RemoteServiceCanbusWarningHandler : IRuntimeService, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
{
    private readonly IModelHelper _modelHelper;
    private readonly IModelErrorRegister _modelErrorRegister;
    /// <summary>
    /// Resolved once: the panel-to-system id serves both subscription and panel lookup, and the
    /// panel-interface-to-panel id is used for the keypad lookup.
    /// </summary>
    private readonly int _panelToSystemId;
    private readonly int _panelInterfaceToPanelId;
    private readonly int _remoteServicesCanbusInfoInterface;
    private const string RemoteServiceCanbusWarning = "RemoteServiceCanbusWarning";

    public RemoteServiceCanbusWarningHandler(
        IModelHelper helper,
        IRuntimeChangeController runtimeChangeController,
        IModelErrorRegister modelErrorRegister)
    {
        ArgumentChecker.ThrowIfNullFast(helper);
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
        _modelHelper = helper;
        _modelErrorRegister = modelErrorRegister;
        _panelToSystemId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
        _remoteServicesCanbusInfoInterface = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.RemoteServicesCanbusInfoInterface);
        _panelInterfaceToPanelId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
        var networkingExtensionsInterfaceId = _modelHelper.GetInterfaceIdByName(PropertyDefinitions.NetworkingExtensionsInterface);
        var panelInterfaceToPanelId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);

        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.NetworkTechnologyProperty, this);
        runtimeChangeController.SubscribeConnectionChanged(_panelToSystemId, this);

        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
        runtimeChangeController.SubscribeConnectionChanged(networkingExtensionsInterfaceId, this);
        runtimeChangeController.SubscribeConnectionChanged(panelInterfaceToPanelId, this);
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        // Property changes on nodes that are not rooted are ignored; connection changes refresh
        // without this check.
        if (change.Node.IsRooted)
        {
            RefreshErrors(change.Node);
        }
    }

    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        RefreshErrors(change.Node);
    }

    private void RefreshErrors(Node node)
    {
        var system = node.RuntimeContext.Runtime.Root;
        
        UnRegisterError(system);

        // The checks short-circuit in order, so panels and keypads are only examined once CAN
        // networking and a remote service are both found.
        if (IsNetworkTechnologyCanBus(system) &&
            HasRemoteServiceConnected(system) &&
            HasMultiplePanelsOrKeypad(system))
        {
            RegisterError(system);
        }
    }

    private bool HasMultiplePanelsOrKeypad(Node system)
    {
        var panels = PanelHelper.GetAllPanels(system, _panelToSystemId);

        // Example: two panels without keypads, or one panel with a keypad, give true; a single
        // panel without a keypad gives false.
        return panels.Count > 1 || panels.Any(PanelHasKeypad);
    }

    private bool PanelHasKeypad(Node panel)
    {
        return KeypadHelper.GetAllKeypads(panel, _panelInterfaceToPanelId).Any();
    }

    private static bool IsNetworkTechnologyCanBus(Node panel)
    {
        // TryParse's return value is ignored, so a null or unparsable string leaves the enum at
        // its default value; the system root is what gets passed in here.
        Enum.TryParse(
            panel.PropertyBag.GetProperty<string>(FireModelDefinitions.NetworkTechnologyProperty),
            out NetworkingTechnology panelNetworkTechnology
        );

        // With an Unknown technology the older boolean decides: CAN is assumed when
        // that flag is set.
        return panelNetworkTechnology == NetworkingTechnology.Unknown
            ? panel.PropertyBag.GetProperty<bool>(FireModelDefinitions.CanNetworkingProperty)
            : panelNetworkTechnology == NetworkingTechnology.Can;
    }

    private bool HasRemoteServiceConnected(Node system)
    {
        // Any node in the system's subtree whose product has a down interface with the
        // remote-services CAN bus info id counts as a connected remote service.
        return _modelHelper.GetChildren(system)
            .Any(
                x => x
                    .ProductInfo
                    .DownInterfaces
                    .Any(i => i.Id == _remoteServicesCanbusInfoInterface));
    }

    private void RegisterError(Node system)
    {
        // Attached to the network technology property under a fixed key, which UnRegisterError
        // removes again at the start of the next refresh.
        _modelErrorRegister.Register(
            system,
            FireModelDefinitions.NetworkTechnologyProperty,
            RemoteServiceCanbusWarning,
            Resources.RemoteServiceCanbusWarning,
            ErrorTypes.InfoError);
    }

    private void UnRegisterError(Node system)
    {
        _modelErrorRegister.Unregister(system, RemoteServiceCanbusWarning);
    }
}
