/*
 * Keeps a limit check on the node that hosts flame detectors, here called the 4CON. Four kinds of
 * event trigger the check: a flame detector being connected, a disconnect, a change to a "Count"
 * property, and a connection change on the 4CON primary line clients interface. Each of these
 * finds the nearest scoped parent that holds a flame-detector intrinsically-limited connection.
 * CheckLimits then sums the Count of that host's descendants and compares the sum with the
 * backward interface's multiplicity. Every check clears the host's previous error under one source
 * id before it may register a new one, so repeated checks never stack messages.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Application;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class FlameDetectorLimitInterfaceBehavior : IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
    {
        private readonly IRuntimeHelper _runtimeHelper;

        private readonly IModelErrorRegister _modelErrorRegister;

        private readonly IModelHelper _modelHelper;

        private readonly IProductNameHander _productNameHandler;

        private readonly int _flameDetectorIntrinsicallyInterfaceId;

        private readonly int _4CONPrimaryLineClientsInterfaceId;

        /// <summary>
        /// Source id shared by Register and Unregister, so UnRegisterMessage removes exactly what
        /// RegisterMessage added for a given host.
        /// </summary>
        private readonly string _generalLimitError = "FlameDetectorLimitInterfaceBehavior";

        /// <summary>
        /// Both interface ids are resolved once by name. The two subscriptions route "Count"
        /// property changes to PropertyChanged, and connection changes on the primary line clients
        /// interface to ConnectionChanged.
        /// </summary>
        public FlameDetectorLimitInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController, IProductNameHander productNameHandler)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
            _runtimeHelper = runtimeHelper;
            _modelErrorRegister = modelErrorRegister;
            _modelHelper = modelHelper;
            _productNameHandler = productNameHandler;
            _flameDetectorIntrinsicallyInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.FlameDetectorIntrinsicallyLimitInterface);
            _4CONPrimaryLineClientsInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.Interface4CONPrimaryLineClients);
            runtimeChangeController.SubscribePropertyChanged("Count", this);
            runtimeChangeController.SubscribeConnectionChanged(_4CONPrimaryLineClientsInterfaceId, this);
        }

        /// <summary>
        /// Only rooted nodes are connected, and the host's limit is rechecked right after
        /// connecting. The method returns true in every path, including unrooted nodes and a
        /// missing host.
        /// </summary>
        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);
            if (node.IsRooted)
            {
                // Get4Con can return null; the node then stays unconnected.
                Node con = Get4Con(node);
                if (con != null)
                {
                    _runtimeHelper.Connect(node, interfaceInfo, con, context);
                    CheckLimits(con);
                }
            }
            return true;
        }

        /// <summary>
        /// Rechecks the former host so that an over-limit error disappears once removing this node
        /// brings the sum back within capacity.
        /// </summary>
        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(host);
            CheckLimits(host);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // A node is skipped when any one of its up interfaces is an accessory interface, even
            // if its Count changed.
            bool isNotAccessory = !change.Node.ProductInfo.UpInterfaces.Any((InterfaceInfo i) => _modelHelper.IsAccessoryInterface(i));
            if (change.PropertyId == "Count" && change.Node.IsRooted && isNotAccessory)
            {
                Node node = Get4Con(change.Node);
                if (node != null)
                {
                    CheckLimits(node);
                }
            }
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);
            // On connect the search for the 4CON starts at the changed node. On disconnect it
            // starts at the remote node.
            Node node = ((!change.Connect) ? change.RemoteNode : change.Node);
            Node fourConNode = Get4Con(node);
            if (fourConNode != null)
            {
                CheckLimits(fourConNode);
            }
        }

        private Node Get4Con(Node node)
        {
            // Returns the first scoped parent, in the order GetScopedParents yields them, that has
            // any connection on the flame-detector interface. Returns null when none has one.
            return _modelHelper.GetScopedParents(node).FirstOrDefault((Node i) => i.Connections.Any((KeyValuePair<int, Connection> c) => c.Value.InterfaceInfo.Id == _flameDetectorIntrinsicallyInterfaceId));
        }

        private void CheckLimits(Node forCon)
        {
            // Clearing first means a host without a flame-detector connection, or one within its
            // limit, ends up with no error at all.
            UnRegisterMessage(forCon);
            IEnumerable<Node> children = _modelHelper.GetChildren(forCon, 2);
            if (forCon.Connections.TryGetValue(_flameDetectorIntrinsicallyInterfaceId, out var value) && value.Nodes.Any())
            {
                // The host itself and accessory adapters are excluded, and each remaining node
                // contributes its Count property. Example: detectors with Count 4, 3 and 2 sum to
                // 9. With a multiplicity of 8, 9 > 8 registers the error; a sum of exactly 8 does
                // not.
                int childUnits = children.Where((Node n) => n != forCon).Where((Node n) => n.ProductInfo.Model.Type != ProductTypes.AccessoryAdapter).ToList().Sum(delegate (Node n)
                {
                    return n.PropertyBag.GetProperty<int>("Count");
                });
                InterfaceInfo intrinsicallyInf = forCon.Connections[_flameDetectorIntrinsicallyInterfaceId].InterfaceInfo;
                // The limit comes from the backward interface of the host's flame-detector
                // interface, not from that interface itself.
                int multiplicity = _modelHelper.GetBackwardInterface(intrinsicallyInf).Multiplicity;
                if (childUnits > multiplicity)
                {
                    RegisterMessage(forCon, multiplicity);
                }
            }
        }

        private void RegisterMessage(Node forCon, int capacity)
        {
            // The message combines the host's "Category" aspect name with the capacity. It is
            // registered as an Error with the DisableSelectProducts action.
            string nameByAspects = _productNameHandler.GetNameByAspects(forCon, "Category");
            string text = string.Format(Resources.GeneralLimitError, nameByAspects, capacity);
            _modelErrorRegister.Register(node: forCon, propertyId: null, sourceId: _generalLimitError, message: text, type: ErrorTypes.Error, view: null, action: DistributionActionTypes.DisableSelectProducts);
        }

        private void UnRegisterMessage(Node forCon)
        {
            _modelErrorRegister.Unregister(forCon, _generalLimitError);
        }
    }
}
