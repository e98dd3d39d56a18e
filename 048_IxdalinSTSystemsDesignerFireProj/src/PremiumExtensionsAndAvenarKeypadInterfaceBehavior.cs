/*
 * Raises a hard error on each panel when premium extensions are used anywhere in the system while
 * that panel cannot support them. Every entry point calls CheckMixPanels, which rescans the whole
 * system from the runtime root instead of only the changed node. First it checks for extensions on
 * this behavior's panel interface or on any keypad's networking extensions interface. Then it
 * clears and re-decides the error on each panel: FPA panels on legacy firmware get the legacy
 * message, and Avenar panels without a premium license get the latest-version message. Both
 * messages share ErrorMixId, so one Unregister clears either.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

internal class PremiumExtensionsAndAvenarKeypadInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver
{
    private const string ErrorMixId = "MixStandardAndPremiumErrorMsgLatestVersion";

    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly ILocalizationService _localizationService;
    private readonly int _panelToSystemId;
    private readonly int _panelInterfaceToPanelId;
    private readonly int _networkingExtensionsId;

    public PremiumExtensionsAndAvenarKeypadInterfaceBehavior(IModelErrorRegister modelErrorRegister, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController, ILocalizationService localizationService, IModelHelper modelHelper)
    {
        ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
        _modelErrorRegister = modelErrorRegister;
        _runtimeHelper = runtimeHelper;
        _localizationService = localizationService;
        _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
        _panelInterfaceToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
        _networkingExtensionsId = modelHelper.GetInterfaceIdByName(PropertyDefinitions.NetworkingExtensionsInterface);
        // License, panel type and firmware each change which panels may mix, so a change to any of
        // them triggers a full recheck.
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PremiumLicenseProperty, this);
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
        runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);
    }

    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(node);
        // Unrooted nodes return true without connecting, since CheckMixPanels needs the runtime
        // root.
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
        CheckMixPanels(node);
        return true;
    }

    public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
    {
        ArgumentChecker.ThrowIfNullFast(change);
        // change.Node is only used to reach the root; every panel is rechecked.
        CheckMixPanels(change.Node);
    }

    public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
    {
        CheckMixPanels(node);
    }

    private void CheckMixPanels(Node node)
    {
        Node root = node.RuntimeContext.Runtime.Root;
        // Computed once before the loop, because the answer is system-wide: a single extension
        // anywhere makes every unsuitable panel an error.
        bool hasPremiumExtensions = SystemHasPremiumExtensions(root);
        bool isLegacyFirmware = FirmwareHelper.IsSystemLegacyForFpaPanels(root);
        foreach (Node allPanel in PanelHelper.GetAllPanels(root, _panelToSystemId))
        {
            // The error is cleared for every panel first, so panels that no longer qualify lose it
            // and the rest get a fresh message.
            _modelErrorRegister.Unregister(allPanel, "MixStandardAndPremiumErrorMsgLatestVersion");
            if (hasPremiumExtensions)
            {
                // The legacy check runs first; a panel that matches it gets only the legacy
                // message.
                if (PanelHelper.IsFpaPanel(allPanel) && isLegacyFirmware)
                {
                    ShowErrorMixPanelsForLegacyVersion(allPanel);
                }
                else if (PanelHelper.IsAvenarPanel(allPanel) && !IsPremiumPanel(allPanel))
                {
                    ShowErrorMixPanelsForLatestVersion(allPanel);
                }
            }
        }
    }

    private void ShowErrorMixPanelsForLatestVersion(Node panel)
    {
        string property = panel.PropertyBag.GetProperty<string>(FireModelDefinitions.PanelTypeProperty);
        var panelName = _localizationService[property];
        string errorMessage = string.Format(TextResources.Resources.MixStandardAndPremiumErrorMsgLatestVersion, panelName);
        _modelErrorRegister.Register(panel, FireModelDefinitions.PremiumLicenseProperty, ErrorMixId, errorMessage, ErrorTypes.Hard);
    }

    private void ShowErrorMixPanelsForLegacyVersion(Node system)
    {
        // The message names the project from the node's "ProjectName" property wrapped in the
        // system header format, and is tied to the firmware property.
        var systemName = string.Format(TextResources.Resources.SystemHeaderFormat, system.PropertyBag.GetProperty<string>("ProjectName"));
        string errorMessage = string.Format(TextResources.Resources.MixStandardAndPremiumErrorMsgLegacyVersion, systemName);
        _modelErrorRegister.Register(system, FireModelDefinitions.FirmwareVersionFpa, ErrorMixId, errorMessage, ErrorTypes.Hard);
    }

    private bool SystemHasPremiumExtensions(Node system)
    {
        foreach (var panel in PanelHelper.GetAllPanels(system, _panelToSystemId))
        {
            if (HasPremiumExtensions(panel) || KeypadsHasPremiumExtensions(panel))
            {
                return true;
            }
        }

        return false;
    }

    private bool KeypadsHasPremiumExtensions(Node panel)
    {
        foreach (var keypad in KeypadHelper.GetAllKeypads(panel, _panelInterfaceToPanelId))
        {
            if (KeypadHasPremiumExtensions(keypad))
            {
                return true;
            }
        }

        return false;
    }

    private bool KeypadHasPremiumExtensions(Node keypad)
    {
        // FirstOrDefault lets keypads without a networking extensions interface count as having
        // none.
        var networkingExtensions = keypad.Connections.Values.FirstOrDefault(i => i.InterfaceInfo.Id == _networkingExtensionsId);
        if (networkingExtensions == null)
        {
            return false;
        }

        return networkingExtensions.Nodes.Any();
    }

    private bool HasPremiumExtensions(Node panel)
    {
        // First requires each panel to have a connection whose behavior is this instance; LINQ
        // First throws InvalidOperationException otherwise.
        return panel.Connections.Values.First(i => i.InterfaceInfo.Behavior == this).Nodes.Any();
    }

    private bool IsPremiumPanel(Node panel)
    {
        return panel.PropertyBag.GetProperty<bool>(FireModelDefinitions.PremiumLicenseProperty);
    }
}
