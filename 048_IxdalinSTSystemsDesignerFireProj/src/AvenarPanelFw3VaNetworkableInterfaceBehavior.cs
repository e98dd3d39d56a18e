/*
 * Keeps one system-level error in step with the project. Each subscribed property or connection
 * change, each backlog connection and each disconnection rebuilds the error from scratch on the
 * runtime root. The error is first removed, then registered again when the firmware check returns
 * true, an AVENAR panel or keypad exists, and some panel has a node on this behavior's interface.
 * The constructor resolves two interface ids and subscribes to both of them and to two properties,
 * so an instance observes changes as soon as it is built.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Produce an error if an AVENAR panel (SW‑024464) is installed together with at least one VA-networkable VA extension (TV‑015205/TV‑026317)
    /// in the same project although the firmware version of all FW3 products has not been set to the respective correct value.
    /// </summary>
    [RuntimeInterface]
    [InterfaceBehaviorExport("AvenarPanelFw3VaNetworkableInterfaceBehavior")]
    internal class AvenarPanelFw3VaNetworkableInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior,
                                                                  IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
    {
        /// <summary>
        /// UnRegisterError removes the error by this id, so registering and removing stay paired.
        /// </summary>
        private const string ErrorId = nameof(AvenarPanelFw3VaNetworkableInterfaceBehavior);
        
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly ILocalizationService _localizationService;
        private readonly int _panelToSystemId;
        private readonly int _panelInterfaceToPanelId;

        public AvenarPanelFw3VaNetworkableInterfaceBehavior(IModelErrorRegister modelErrorRegister,
                                                            IRuntimeHelper runtimeHelper,
                                                            IRuntimeChangeController runtimeChangeController,
                                                            ILocalizationService localizationService,
                                                            IModelHelper modelHelper)
        {
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _modelErrorRegister = modelErrorRegister;
            _runtimeHelper = runtimeHelper;
            _localizationService = localizationService;
            _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
            _panelInterfaceToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);

            runtimeChangeController.SubscribeConnectionChanged(_panelInterfaceToPanelId, this);
            runtimeChangeController.SubscribeConnectionChanged(_panelToSystemId, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionAvenar, this);
        }

        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // Unrooted nodes, and nodes with no available panel, stay unconnected but are still
            // reported as satisfied. The error is refreshed only after a real connection.
            if (!node.IsRooted)
            {
                return true;
            }

            var panel = _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);
            if (panel == null)
            {
                return true;
            }

            _runtimeHelper.Connect(node, interfaceInfo, panel, context);
            RefreshErrors(panel);
            return true;
        }

        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            // Refreshing from the host is enough, because RefreshErrors always works on the
            // runtime root, whatever node it receives.
            RefreshErrors(host);
        }
    
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // Unlike connection changes, property changes on unrooted nodes are ignored.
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
            // Both branches yield the runtime root, so the error always sits on the root node,
            // whatever node is passed in.
            var system = node == node.RuntimeContext.Runtime.Root ? node : node.RuntimeContext.Runtime.Root;
            var panels = PanelHelper.GetAllPanels(system, _panelToSystemId);

            // Removing the error first means a stale error disappears once the conditions stop
            // holding.
            UnRegisterError(system);

            // The checks short-circuit from left to right, so panels and keypads are inspected
            // only when the firmware check returns true.
            if (FirmwareHelper.IsSystemCompatibleForAvenarPanels(system) && HasAvenarPanelOrKeypad(panels) && HasVaNetworkable(panels))
            {
                RegisterError(system);
            }
        }

        private bool HasAvenarPanelOrKeypad(List<Node> panels)
        {
            return panels.Any(panel => PanelHelper.IsAvenarPanel(panel) || HasAvenarKeypad(panel));
        }

        private bool HasAvenarKeypad(Node panel)
        {
            return KeypadHelper.GetAllKeypads(panel, _panelInterfaceToPanelId).Any(keypad => KeypadHelper.IsAvenarKeypad(keypad));
        }

        /// <summary>
        /// A panel counts when its connection on this behavior's own interface has any node; a
        /// panel that lacks that interface does not count.
        /// </summary>
        private bool HasVaNetworkable(List<Node> panels)
        {
            return panels.Any(
                panel => panel.Connections.Values.FirstOrDefault(i => i.InterfaceInfo.Behavior == this)
                              ?.Nodes.Any() == true);
        }

        private void RegisterError(Node system)
        {
            // The message is built from the root's "ProjectName" property and several resource
            // strings. The argument order must match the placeholders in the error format
            // resource.
            var systemName = string.Format(Resources.SystemHeaderFormat, system.PropertyBag.GetProperty<string>("ProjectName"));
            var errorMessage = string.Format(
                Resources.AvenarFW3ForNetworkableVoiceAlarmSystemError,
                systemName,
                Resources.SpecificSectionFirmware,
                Resources.FirmwareVersionAvenarLatestVersion,
                Resources.TaxonomyValueIdEthernetPorts,
                Resources.TaxonomyValueIdVAExtensionNetworkable);

            // The error is filed under the firmware property with ErrorId and is flagged both as
            // an error and as a semantic error.
            _modelErrorRegister.Register(system, FireModelDefinitions.FirmwareVersionAvenar , ErrorId, errorMessage, 
            Foundation.ErrorTypes.Error | Foundation.ErrorTypes.AvenarSemanticError, null);
        }

        private void UnRegisterError(Node system)
        {
            _modelErrorRegister.Unregister(system, ErrorId);
        }
    }
}
