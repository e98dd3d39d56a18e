using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// <para>Checks for each system whether that contains any TX/FX panel if it does an error will be registered.</para>
/// </summary>
internal class TxFxVaNetworkableInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
{
    private const string ErrorId = nameof(TxFxVaNetworkableInterfaceBehavior);
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly ILocalizationService _localizationService;
    private readonly int _panelToSystemId;

    /// <summary>
    /// Initializes a new instance of the <see cref="TxFxVaNetworkableInterfaceBehavior"/> class.
    /// </summary>
    /// <param name="modelErrorRegister">The Model Error Register.</param>
    /// <param name="runtimeHelper">The runtimeHelper.</param>
    /// <param name="runtimeChangeController">Property change controller to be informed about property changes, not null.</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="modelHelper">The modelHelper.</param>
    public TxFxVaNetworkableInterfaceBehavior(IModelErrorRegister modelErrorRegister, IRuntimeHelper runtimeHelper,
        IRuntimeChangeController runtimeChangeController, ILocalizationService localizationService, IModelHelper modelHelper)
    {
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

        _modelErrorRegister = modelErrorRegister;
        _runtimeHelper = runtimeHelper;
        _localizationService = localizationService;
        _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);

        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.NetworkTechnologyProperty, this);
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.CanNetworkingProperty, this);
        runtimeChangeController.SubscribeConnectionChanged(_panelToSystemId, this);
    }

    /// <inheritdoc />
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);

        // Unrooted nodes are ignored, and the backlog is still reported as satisfied.
        if (!node.IsRooted)
        {
            return true;
        }

        Node panel = _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);

        if (panel == null)
        {
            return true;
        }

        _runtimeHelper.Connect(node, interfaceInfo, panel, context, -1);
        RefreshErrors(panel);

        return true;
    }

    /// <inheritdoc />
    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
        RefreshErrors(host);
    }

    /// <inheritdoc />
    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);

        // Changes on the project root are ignored; only changes on nodes inside the project
        // refresh the error.
        if (change.Node.IsRooted && change.Node != change.Node.RuntimeContext.Runtime.Root)
        {
            RefreshErrors(change.Node);
        }
    }

    /// <inheritdoc />
    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);

        if (change.Node.IsRooted)
        {
            RefreshErrors(change.Node);
        }
    }

    private void RefreshErrors(Node panel)
    {
        // The error lives on the project root, so it is cleared and recomputed from the
        // technology of all panels in the project each time.
        Node system = panel.RuntimeContext.Runtime.Root;
        UnRegisterError(system);

        if (PanelHelper.GetAllPanels(system, _panelToSystemId).Any(p => TechnologyIsTxOrFx(p)) && HasVaNetworkable(system))
        {
            RegisterError(system);
        }
    }

    private static bool TechnologyIsTxOrFx(Node panel)
    {
        Enum.TryParse(panel.PropertyBag.GetProperty<string>(FireModelDefinitions.NetworkTechnologyProperty), out NetworkingTechnology networkTechnology);
        // When the technology is empty or does not parse, the CAN-networking flag decides: a panel
        // that cannot use CAN networking counts as TX/FX.
        if (networkTechnology == default(NetworkingTechnology))
        {
            return !panel.PropertyBag.GetProperty<bool>(FireModelDefinitions.CanNetworkingProperty);
        }

        // Any parsed technology other than CAN counts as TX/FX.
        return networkTechnology != NetworkingTechnology.Can;
    }

    private bool HasVaNetworkable(Node system)
    {
        // A panel counts when its connection on the interface this behavior serves holds nodes;
        // a panel with no such connection does not count.
        return PanelHelper.GetAllPanels(system, _panelToSystemId).Any(panel => panel.Connections.Values.FirstOrDefault(i => i.InterfaceInfo.Behavior == this)?.Nodes.Any() == true);
    }

    private void RegisterError(Node system)
    {
        string err = string.Format(Resources.TXFXForNetworkableVoiceAlarmSystemError,
            Resources.NetworkingTitle, Resources.NetworkTechnology, Resources.TaxonomyValueIdEthernetPorts, Resources.TaxonomyValueIdVAExtensionNetworkable,
            Resources.Can);
        // The error is forced into view and tied to the networking property, so it points the user
        // at the technology setting.
        _modelErrorRegister.RegisterErrorForceView(system, FireModelDefinitions.NetworkTechnologyProperty, ErrorId, err, "NetworkingService");
    }

    private void UnRegisterError(Node system)
    {
        _modelErrorRegister.Unregister(system, ErrorId);
    }
}
