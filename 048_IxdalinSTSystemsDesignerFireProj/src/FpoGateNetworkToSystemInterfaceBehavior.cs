/*
 * Connects a rooted node to a host found from its parent or, failing that, from its grandparent.
 * It then enforces the host connection's multiplicity against the summed Count of the connected
 * nodes. Within the limit, every connected node's error is cleared. Over the limit, nodes are
 * walked unit by unit, and any node with a unit beyond the limit receives an error that disables
 * configuration. No change events are subscribed, so checks run only on backlog connects and
 * disconnects.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
   internal class FpoGateNetworkToSystemInterfaceBehavior : IRuntimeInterfaceBehavior,
      IRuntimeInterfaceDisconnectingBehavior
   {
      private const string ErrorId = "FpoGateNetworkToSystemInterfaceBehavior";

      private readonly IModelErrorRegister _modelErrorRegister;
      private readonly IRuntimeHelper _runtimeHelper;
      private readonly IProductNameHander _productNameHandler;
      private readonly IModelHelper _modelHelper;

      public FpoGateNetworkToSystemInterfaceBehavior(IModelErrorRegister modelErrorRegister, IRuntimeHelper runtimeHelper,
         IRuntimeChangeController runtimeChangeController,
         IModelHelper modelHelper, IProductNameHander productNameHandler)
      {
         ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
         _modelErrorRegister = modelErrorRegister;
         _runtimeHelper = runtimeHelper;
         _productNameHandler = productNameHandler;
         _modelHelper = modelHelper;
      }

      public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
      {
         ArgumentChecker.ThrowIfNullFast(node);
         // Unrooted nodes return true without connecting, unlike a failed host search below, which
         // returns false.
         if (!node.IsRooted)
         {
            return true;
         }

         var parent = _modelHelper.GetParent(node);
         // The search begins at the parent, not the node itself, and tries the grandparent only
         // when the parent yields no host.
         Node host = _runtimeHelper.FindAvailable(parent, interfaceInfo, context, false);
         if (host == null)
         {
            var grandParent = _modelHelper.GetParent(parent);
            host = _runtimeHelper.FindAvailable(grandParent, interfaceInfo, context, false);
         }

         if (host == null)
         {
            return false;
         }

         _runtimeHelper.Connect(node, interfaceInfo, host, context);
         RefreshErrors(interfaceInfo, host);
         return true;
      }

      public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
      {
         RefreshErrors(interfaceInfo, host);
      }

      private void RefreshErrors(InterfaceInfo interfaceInfo, Node host)
      {
         // The indexer requires the host to hold a connection on this interface id.
         Connection con = host.Connections[interfaceInfo.Id];
         int max = con.InterfaceInfo.Multiplicity;

         // Each node contributes its Count rather than 1, so a single node with Count 3 uses three
         // places of the multiplicity.
         if (con.Nodes.Sum(n => n.Count) <= max)
         {
            con.Nodes.ForEach(s => _modelErrorRegister.Unregister(s, ErrorId));
            return;
         }
         var nodes = new HashSet<Node>(con.Nodes);
         int counter = 0;
         foreach (Node node in nodes)
         {
            // Example: max 5, with node A (Count 3) followed by B (Count 4). A's units reach
            // counter values 1 to 3 and are unregistered. B's units reach 4 and 5, which
            // unregister, then 6 and 7, which register. B's last call is therefore Register, so a
            // node straddling the limit ends with the error.
            for (int i = 0; i < node.Count; i++)
            {
               counter++;
               if (counter <= max)
               {
                  _modelErrorRegister.Unregister(node, ErrorId);
               }
               else
               {
                  string name = _productNameHandler.GetFullName(node);
                  string msg = string.Format(Resources.LimitProductErrorMsg, name, max);
                  _modelErrorRegister.Register(node, null, ErrorId, msg, ErrorTypes.Error, null, DistributionActionTypes.DisableConfigure);
               }
            }
         }
      }
   }
}
