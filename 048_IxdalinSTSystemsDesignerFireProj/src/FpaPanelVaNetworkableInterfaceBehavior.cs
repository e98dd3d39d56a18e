/*
 * Marks networkable voice alarm nodes with an error whenever the design contains an FPA panel or a
 * panel carrying an FPA keypad. Several events lead to RefreshErrors: a backlog connect, a
 * disconnect, a connection change on the panel-to-system or panel-interface-to-panel interfaces,
 * and a change of the panel type property. RefreshErrors collects every panel under the runtime
 * root and decides once whether any FPA panel or keypad exists. It then clears, and if needed
 * re-registers, the error on each voice alarm connected through an interface driven by this
 * behavior. Because the scan always starts at the root, the node passed in only provides access to
 * the runtime.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
   internal class FpaPanelVaNetworkableInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior,
      IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
   {
      private const string ErrorId = "FpaPanelVaNetworkableInterfaceBehavior";

      private readonly IModelErrorRegister _modelErrorRegister;
      private readonly IRuntimeHelper _runtimeHelper;
      private readonly ILocalizationService _localizationService;
      private readonly int _panelToSystemId;
      private readonly int _panelInterfaceToPanelId;

      public FpaPanelVaNetworkableInterfaceBehavior(IModelErrorRegister modelErrorRegister, IRuntimeHelper runtimeHelper,
         IRuntimeChangeController runtimeChangeController, ILocalizationService localizationService,
         IModelHelper modelHelper)
      {
         ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
         _modelErrorRegister = modelErrorRegister;
         _runtimeHelper = runtimeHelper;
         _localizationService = localizationService;
         _panelToSystemId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelToSystem);
         _panelInterfaceToPanelId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
         runtimeChangeController.SubscribeConnectionChanged(_panelToSystemId, this);
         runtimeChangeController.SubscribeConnectionChanged(_panelInterfaceToPanelId, this);
         runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.PanelTypeProperty, this);
      }

      /// <summary>
      /// Unrooted nodes and nodes with no available host are left unconnected, yet still return
      /// true. Otherwise the node is connected and the errors are refreshed across the whole
      /// design.
      /// </summary>
      public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
      {
         ArgumentChecker.ThrowIfNullFast(node);
         if (!node.IsRooted)
         {
            return true;
         }

         Node host = _runtimeHelper.FindAvailable(node, interfaceInfo, context, false);
         if (host == null)
         {
            return true;
         }

         _runtimeHelper.Connect(node, interfaceInfo, host, context);
         RefreshErrors(host);
         return true;
      }

      public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
      {
         ArgumentChecker.ThrowIfNullFast(change);
         // Only rooted nodes trigger a refresh, because RefreshErrors reaches the root through the
         // node's runtime context.
         if (change.Node.IsRooted)
         {
            RefreshErrors(change.Node);
         }
      }

      public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
      {
         RefreshErrors(host);
      }

      public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
      {
         // On connect the changed node's parent is used, and on disconnect the remote node. Either
         // way RefreshErrors uses it only to reach the runtime root.
         Node panel = change.Connect ? change.Node.RuntimeContext.Helper.GetParent(change.Node) : change.RemoteNode;
         RefreshErrors(panel);

      }

      private void RefreshErrors(Node panel)
      {
         // The passed node serves only to reach the runtime root; the panel list covers all panels
         // found from there.
         var panels = PanelHelper.GetAllPanels(panel.RuntimeContext.Runtime.Root, _panelToSystemId);
         bool hasFpaPanelOrKeypad = HasFpaPanelOrKeypad(panels);
         // Every voice alarm is unregistered before the condition is tested, so removing the last
         // FPA panel or keypad clears all the errors.
         GetVaNetworkable(panels).ForEach(va =>
         {
            UnRegisterError(va);
            if (hasFpaPanelOrKeypad)
            {
               RegisterError(va);
            }
         });
      }

      private bool HasFpaPanelOrKeypad(List<Node> panels)
      {
         return panels.Any(panel => PanelHelper.IsFpaPanel(panel) || HasFpaKeypad(panel));
      }

      private bool HasFpaKeypad(Node panel)
      {
         return KeypadHelper.GetAllKeypads(panel, _panelInterfaceToPanelId).Any(keypad => KeypadHelper.IsFpaKeypad(keypad));
      }

      private List<Node> GetVaNetworkable(List<Node> panels)
      {
         var voiceAlarms = new List<Node>();
         panels.ForEach(p =>
         {
            // A panel with no connection driven by this behavior contributes no voice alarms.
            var connectedVas = p.Connections.Values.Where(i => i.InterfaceInfo.Behavior == this).Take(1).SelectMany(i => i.Nodes).ToList();
            voiceAlarms.AddRange(connectedVas);
         });
         return voiceAlarms;
      }

      private void RegisterError(Node va)
      {
         // The message is built from two taxonomy resource strings. It is registered with
         // DistributionActionTypes.None, so the error disables no action.
         string msg = string.Format(Resources.FPAForNetworkableVoiceAlarmSystemError,
            Resources.TaxonomyValueIdEthernetPorts, Resources.TaxonomyValueIdVAExtensionNetworkable);
         _modelErrorRegister.Register(va, null, ErrorId, msg, ErrorTypes.Error, null,
            DistributionActionTypes.None);
      }

      private void UnRegisterError(Node va)
      {
         _modelErrorRegister.Unregister(va, ErrorId);
      }
   }
}
