/*
 * A blocking design error is kept on a loop while any child has a node on the I8R1 line clients
 * interface and the summed Count of the nodes on the EOL modules limit interface exceeds that
 * interface's multiplicity. Rechecks start from four paths: backlog satisfaction (connect, then
 * check), disconnection, a Count change on a rooted node holding the limit interface, and
 * connection changes on the I8R1 line clients or loop-elements-to-loop interfaces. Every check
 * first unregisters the loop's error, so at most one such error per loop comes from this class.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using DistributionActionTypes = Ixdalin.ST.SystemsDesigner.Common.Model.DistributionActionTypes;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class EolModulesPerLoopLimitInterfaceBehavior: IRuntimeService, IRuntimeInterfaceBehavior, IRuntimeInterfaceDisconnectingBehavior, IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver
    {
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        /// <summary>
        /// This is the register key used to add and remove the error, not the message text itself,
        /// which comes from Resources.
        /// </summary>
        private readonly string _eolModulesPerLoopError = "EolModulesPerLoopErrorMessage";
        private readonly int _eolModulesPerLoopLimitInterfaceId;
        private readonly int _i8R1LineClientsInterfaceId;
        private readonly int _loopElementsToLoopInterfaceId;

        public EolModulesPerLoopLimitInterfaceBehavior(IRuntimeHelper runtimeHelper, IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _runtimeHelper = runtimeHelper;
            _modelErrorRegister = modelErrorRegister;
            _modelHelper = modelHelper;
            _eolModulesPerLoopLimitInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.EolModulesPerLoopLimitInterface);
            _i8R1LineClientsInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I8R1LineClientsInterface);
            _loopElementsToLoopInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.LoopElementsToLoop);

            // These subscriptions route Count changes to PropertyChanged, and connects or
            // disconnects on the two interfaces to ConnectionChanged.
            runtimeChangeController.SubscribePropertyChanged(DynamicPropertyBag.KnownPropertyIds.Count, this);
            runtimeChangeController.SubscribeConnectionChanged(_i8R1LineClientsInterfaceId, this);
            runtimeChangeController.SubscribeConnectionChanged(_loopElementsToLoopInterfaceId, this);
        }

        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);

            if (!node.IsRooted)
            {
                return true;
            }

            Node loop = GetLoop(node);
            // Returning false here reports the backlog as unsatisfied, because no scoped parent
            // carries the limit interface.
            if (loop == null)
            {
                return false;
            }

            _runtimeHelper.Connect(node, interfaceInfo, loop, context, -1);
            CheckLimits(loop, HasLinearHeat(loop));

            return true;
        }

        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(host);

            CheckLimits(host, HasLinearHeat(host));
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            
            // Only rooted nodes that themselves hold the limit interface trigger a recheck, and
            // their direct parent is taken as the loop.
            if (change.PropertyId == DynamicPropertyBag.KnownPropertyIds.Count &&
                change.Node.IsRooted &&
                change.Node.Connections.TryGetValue(_eolModulesPerLoopLimitInterfaceId, out _))
            {
                var loop = _modelHelper.GetParent(change.Node);
                CheckLimits(loop, HasLinearHeat(loop));
            }
        }

        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);

            // On a connect the changed node is used, otherwise the remote node. The loop is then
            // found through that node's scoped parents, and changes with no such loop are ignored.
            var node = change.Connect ? change.Node : change.RemoteNode;
            var loop = GetLoop(node);

            if (loop != null)
            {
                CheckLimits(loop, HasLinearHeat(loop));
            }
        }

        private Node GetLoop(Node node)
        {
            // This returns the first scoped parent that has any connection on the limit interface,
            // or null when none exists.
            return _modelHelper.GetScopedParents(node).FirstOrDefault(i => i.Connections.Any(c => c.Value.InterfaceInfo.Id == _eolModulesPerLoopLimitInterfaceId));
        }

        private void CheckLimits(Node loop, bool hasLinearHeat)
        {
            // Clearing first lets a loop that drops back within its limit, or loses its linear
            // heat, lose the error without a separate branch.
            UnRegisterMessage(loop);

            int numberOfElements = 0;
            if (loop.Connections.TryGetValue(_eolModulesPerLoopLimitInterfaceId, out Connection connection))
            {
                // For example, connected nodes with Count 4, 5 and 3 sum to 12. With a
                // multiplicity of 10 and linear heat present, an error naming capacity 10 is
                // registered. Without linear heat, no error is registered even though the total is
                // over the limit.
                numberOfElements = connection.Nodes.Sum(n => n.PropertyBag.GetProperty<int>(DynamicPropertyBag.KnownPropertyIds.Count));

                // The limit is the multiplicity on the first connected node's own limit
                // connection. With no nodes it is 0, but the sum is also 0, so no error is raised.
                int limit = connection.Nodes.FirstOrDefault()?.Connections[_eolModulesPerLoopLimitInterfaceId].InterfaceInfo.Multiplicity ?? 0;

                if (hasLinearHeat && numberOfElements > limit)
                {
                    RegisterMessage(loop, limit);
                }
            }
        }

        private bool HasLinearHeat(Node loop)
        {
            int i8R1LineClientsInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I8R1LineClientsInterface);
            
            // This is true when any direct child of the loop has at least one node on its I8R1
            // line clients connection.
            return _modelHelper.GetChildren(loop).Any(node => node.Connections.TryGetValue(i8R1LineClientsInterfaceId, out Connection connection) &&
                                                                    connection.Nodes.Any()); 
        }
        
        private void RegisterMessage(Node loop, int capacity)
        {
            var loopName = loop.PropertyBag.GetProperty<string>(DynamicPropertyBag.KnownPropertyIds.GivenName);
            // The placeholders are {0} for the loop name and {1} for the capacity. The error is
            // registered as a design error with Blockage distribution.
            var message = string.Format(Resources.EolModulesPerLoopErrorMessage, loopName, capacity);
            _modelErrorRegister.Register(loop, null, _eolModulesPerLoopError, message, ErrorTypes.Design, null, DistributionActionTypes.Blockage);
        }

        private void UnRegisterMessage(Node loop)
        {
            _modelErrorRegister.Unregister(loop, _eolModulesPerLoopError);
        }
    }
}
