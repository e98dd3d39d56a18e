/*
 * Warns on a single Avenar panel that has extensions connected through this behavior's interface
 * while its premium license property is false. SatisfyBacklog, Disconnected and license or panel
 * type changes all end in RefreshErrors for the affected panel. That method always unregisters the
 * ErrorId entry before deciding again, so repeated calls leave at most one warning per panel.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class PremiumExtensionsInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver
{
    private const string ErrorId = "PremiumExtensionsInterfaceBehavior";

    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly ILocalizationService _localizationService;

    public PremiumExtensionsInterfaceBehavior(IModelErrorRegister modelErrorRegister, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController, ILocalizationService localizationService)
    {
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
        _modelErrorRegister = modelErrorRegister;
        _runtimeHelper = runtimeHelper;
        _localizationService = localizationService;
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PremiumLicenseProperty, this);
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        if (!node.IsRooted)
        {
            // Unrooted nodes return true without searching, and the search failing also returns
            // true, so the backlog is never left unsatisfied by this behavior.
            return true;
        }

        Node available = _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);
        if (available == null)
        {
            return true;
        }

        _runtimeHelper.Connect(node, interfaceInfo, available, context);
        // Errors are refreshed on the host that received the extension, not on the extension node.
        RefreshErrors(available);
        return true;
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        RefreshErrors(change.Node);
    }

    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
        // The host is rechecked after removal, so removing the last extension clears the warning.
        RefreshErrors(host);
    }

    private void RefreshErrors(Node panel)
    {
        UnRegisterError(panel);
        // All three conditions must hold; for example an Avenar panel with one extension and a
        // premium license set to true gets no warning.
        if (HasPremiumExtensions(panel) && PanelHelper.IsAvenarPanel(panel) && !IsPremiumPanel(panel))
        {
            RegisterError(panel);
        }
    }

    private bool HasPremiumExtensions(Node panel)
    {
        // Requires the panel to have a connection owned by this behavior instance; LINQ First
        // throws when none matches.
        return panel.Connections.Values.First(i => i.InterfaceInfo.Behavior == this).Nodes.Any();
    }

    private bool IsPremiumPanel(Node panel)
    {
        return panel.PropertyBag.GetProperty<bool>(FireModelDefinitions.PremiumLicenseProperty);
    }

    private void RegisterError(Node panel)
    {
        string property = panel.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty);
        var panelName = _localizationService[property];
        // The message combines the localized panel type with resource names for the premium
        // license and the extension kinds.
        string errorMessage = string.Format(TextResources.Resources.ExtensionsWithStandardLicenseErrorMsg, panelName, TextResources.Resources.PremiumLicense, TextResources.Resources.TaxonomyValueIdOPCExtension, TextResources.Resources.VAExtensionDescription, TextResources.Resources.TaxonomyValueIdHierarchyPanelExtension);
        // Tying the warning to the license property connects it to the setting that clears it.
        _modelErrorRegister.Register(panel, FireModelDefinitions.PremiumLicenseProperty, ErrorId, errorMessage, ErrorTypes.Warning);
    }

    private void UnRegisterError(Node panel)
    {
        _modelErrorRegister.Unregister(panel, ErrorId);
    }
}
