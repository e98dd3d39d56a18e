/*
 * Warns when an "AvenarModularFirePanel" panel is redundant and also has a node connected through
 * this behavior's VA extension interface. SatisfyBacklog, Disconnected and changes to the
 * redundancy or panel type property all lead to RefreshErrors on the panel. RefreshErrors first
 * removes the ErrorId entry, so the warning disappears as soon as any one of the three conditions
 * stops holding.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class Redundant8000VaNetworkInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver
{
    private const string ErrorId = "Redundant8000VaNetworkInterfaceBehavior";

    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly ILocalizationService _localizationService;

    public Redundant8000VaNetworkInterfaceBehavior(IModelErrorRegister modelErrorRegister, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController, ILocalizationService localizationService)
    {
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
        _modelErrorRegister = modelErrorRegister;
        _runtimeHelper = runtimeHelper;
        _localizationService = localizationService;
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.RedundantPanelProperty, this);
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        if (!node.IsRooted)
        {
            return true;
        }

        Node available = _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);
        if (available == null)
        {
            return true;
        }

        _runtimeHelper.Connect(node, interfaceInfo, available, context);
        RefreshErrors(available);
        return true;
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        // Property changes on unrooted panels are ignored.
        if (change.Node.IsRooted)
        {
            RefreshErrors(change.Node);
        }
    }

    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
        RefreshErrors(host);
    }

    private void RefreshErrors(Node panel)
    {
        UnRegisterError(panel);
        // The panel type is compared to a literal value; redundancy is decided by
        // PanelRedundancyHelper.
        if (panel.PropertyBag.PropertyEquals(FireModelDefinitions.PanelTypeProperty, "AvenarModularFirePanel") && PanelRedundancyHelper.IsRedundant(panel) && HasVaExtensionNetworkable(panel))
        {
            RegisterError(panel);
        }
    }

    private bool HasVaExtensionNetworkable(Node panel)
    {
        // Requires a connection owned by this behavior instance on the panel; First throws if
        // there is none.
        return panel.Connections.Values.First(i => i.InterfaceInfo.Behavior == this).Nodes.Any();
    }

    private void RegisterError(Node panel)
    {
        // The panel's "GivenName" property names it in the message, together with resource texts
        // for the Ethernet ports, the networkable VA extension and the redundant panel setting.
        var panelName = panel.PropertyBag.GetProperty<string>("GivenName");
        string errorMessage = string.Format(TextResources.Resources.Avenar8000RedundantError, panelName, TextResources.Resources.TaxonomyValueIdEthernetPorts, TextResources.Resources.TaxonomyValueIdVAExtensionNetworkable, TextResources.Resources.RedundantPanel);
        // The warning is attached to the redundancy property, whose change triggers a recheck.
        _modelErrorRegister.Register(panel, FireModelDefinitions.RedundantPanelProperty, ErrorId, errorMessage, ErrorTypes.Warning);
    }

    private void UnRegisterError(Node panel)
    {
        _modelErrorRegister.Unregister(panel, ErrorId);
    }
}
