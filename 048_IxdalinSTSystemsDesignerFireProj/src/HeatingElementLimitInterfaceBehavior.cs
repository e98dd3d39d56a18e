using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Linq;
using Node = Ixdalin.ST.SystemsDesigner.Common.Model.Node;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Runtime Behavior for enforcing the maximum of all heating elements
    /// </summary>
    public class HeatingElementLimitInterfaceBehavior : IRuntimeService, IRuntimeChangePropertyObserver,
        IRuntimeInterfaceDisconnectingBehavior
    {
        /// <summary>
        /// RuntimeHelper which handles the relations of the nodes.
        /// </summary>
        private readonly IRuntimeHelper _runtimeHelper;

        /// <summary>
        /// RuntimeHelper which handles the checking of error messages in the tree and its nodes.
        /// </summary>
        private readonly IModelErrorRegister _modelErrorRegister;

        /// <summary>
        /// ModelHelper which provides methods when working with behaviors.
        /// </summary>
        private readonly IModelHelper _modelHelper;

        /// <summary>
        /// The HeatingElementLimitInterface interface identifier.
        /// </summary>
        private readonly int _HeatingElementLimitInterfaceId;

        /// <summary>
        /// The AccessoriesRequireTreeInterface interface identifier.
        /// </summary>
        private readonly int _accessoriesRequireTreeInterfaceId;

        /// <summary>
        /// Runtime error key for exceeding the heating element limit of a loop.
        /// </summary>
        private readonly string _heatingElementError = "HeatingElementLimitError";

        /// <summary>
        ///  Creates an instance of the <see cref="HeatingElementLimitInterfaceBehavior" /> class
        /// </summary>
        /// <param name="runtimeHelper">The Runtime helper.</param>
        /// <param name="modelErrorRegister">modelErrorRegister</param>
        /// <param name="modelHelper">The model helper.</param>
        /// <param name="runtimeChangeController ">The runtimeChangeController.</param>
        public HeatingElementLimitInterfaceBehavior(IRuntimeHelper runtimeHelper,
            IModelErrorRegister modelErrorRegister, IModelHelper modelHelper,
            IRuntimeChangeController runtimeChangeController)
        {
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            ArgumentChecker.ThrowIfNullFast(runtimeChangeController);

            _runtimeHelper = runtimeHelper;
            _modelErrorRegister = modelErrorRegister;
            _modelHelper = modelHelper;

            // Interface ids are resolved once by name here, so later checks compare plain
            // integers; a name missing from the model definitions shows up at construction, not
            // during edits.
            _HeatingElementLimitInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.HeatingElementLimitInterface);
            _accessoriesRequireTreeInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.AccessoriesRequireTreeInterface);

            // Both subscriptions are needed: "Count" changes the sum on a heating element, and the
            // aux power source decides whether that element counts at all.
            runtimeChangeController.SubscribePropertyChanged("Count", this);
            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.AuxPowerSourceProperty, this);
        }

        /// <summary>
        /// Satisfies all backlogs of the interfaces of the specified node
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="interfaceInfo">The interface info.</param>
        /// <param name="context">A runtime context in which the supply should be propagated.</param>
        /// <returns>
        ///  <c>true</c> if all backlogs of the interfaces of this node are satisfied, otherwise <c>false</c>
        /// </returns>
        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(context);
            ArgumentChecker.ThrowIfNullFast(interfaceInfo);

            // An unrooted node has no scoped parents, so no loop can be found for it; the backlog
            // is still reported as satisfied so the element can be placed before it is attached.
            if (node.IsRooted)
            {
                Node loop = GetLoop(node);
                _runtimeHelper.Connect(node, interfaceInfo, loop, context);

                // Checking right after connecting makes the new element part of the sum, so adding
                // one element to a loop already at capacity raises the error at once.
                CheckLimits(loop);
            }

            return true;
        }

        /// <inheritdoc />
        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            ArgumentChecker.ThrowIfNullFast(host);

            // The host here is the loop the element was taken from, so recounting it can clear an
            // error that the removal resolved.
            CheckLimits(host);
        }

        /// <summary>
        /// Callback of changed property.
        /// </summary>
        /// <param name="change"> The change. </param>
        /// <param name="context">A runtime context</param>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);

            if (!change.Node.IsRooted)
            {
                return;
            }

            if (change.PropertyId == "Count")
            {
                // Only nodes that hold the limit connection carry a "Count" that matters here;
                // other nodes with a "Count" property are ignored.
                if (change.Node.Connections.TryGetValue(_HeatingElementLimitInterfaceId, out Connection _))
                {
                    Node loop = GetLoop(change.Node);
                    CheckLimits(loop);
                }
            }
            else if (change.PropertyId == FireModelDefinitions.AuxPowerSourceProperty)
            {
                // The aux power change arrives on the accessory, not on the heating element, so
                // the loop is looked up from that accessory and only checked if it still holds
                // heating elements.
                if (IsConnectedToHeatingElement(change.Node))
                {
                    Node loop = GetLoop(change.Node);
                    if (loop.Connections.TryGetValue(_HeatingElementLimitInterfaceId,
                            out Connection connection) && connection.Nodes.Any())
                    {
                        CheckLimits(loop);
                    }
                }
            }
        }

        /**
         * should be called on node if it is connected to heating element, but not on aux power node
         */
        private bool IsConnectedToHeatingElement(Node node)
        {
            return node.Connections.TryGetValue(_accessoriesRequireTreeInterfaceId, out Connection connection)
                   && connection.Nodes.Any(n =>
                       n.Connections.Any(c => c.Key == _HeatingElementLimitInterfaceId));
        }

        /**
        * should be used on heating element
        */
        private Node GetLoop(Node node)
        {
            // The nearest scoped parent that exposes the limit interface is taken as the loop; if
            // none does, null is returned and CheckLimits would fail on it.
            return _modelHelper.GetScopedParents(node)
                .FirstOrDefault(i =>
                    i.Connections.Any(c => c.Value.InterfaceInfo.Id == _HeatingElementLimitInterfaceId));
        }

        /**
        * registers error message when the heating elements of the loop exceed its capacity
        */
        private void CheckLimits(Node loop)
        {
            // The old message is always removed first, so a loop that drops back to capacity or
            // below ends up without an error, and one that stays over gets a single fresh message.
            UnRegisterMessage(loop); /*unregister messages*/
            // The multiplicity of the loop's limit interface serves as the capacity; the
            // comparison below is strict, so a sum equal to capacity is allowed.
            int capacity = loop.Connections[_HeatingElementLimitInterfaceId].InterfaceInfo.Multiplicity;

            if (GetAllHeatingElements(loop) > capacity)
            {
                RegisterMessage(loop, capacity);
            }
        }

        /**
        * node calls on HeatingElementLimitInterface  to sum all heating elements
        */
        private int GetAllHeatingElements(Node loop)
        {
            int heatingElementSum = 0;
            if (loop.Connections.TryGetValue(_HeatingElementLimitInterfaceId, out Connection connection) 
                && connection.Nodes.Any())
            {
                foreach (Node heatingElement in connection.Nodes)
                {
                    // Elements whose accessory reports AuxPowerOther are left out of the sum,
                    // while elements with no accessory (empty string) are counted. For example,
                    // counts 4 and 3 with the second on AuxPowerOther give a sum of 4.
                    if (GetAuxPowerConnected(heatingElement) != FireModelDefinitions.AuxPowerOther)
                    {
                        heatingElementSum += heatingElement.PropertyBag.GetProperty<int>("Count");
                    }
                }
            }

            return heatingElementSum;
        }

        /// <summary>
        /// Gets the aux power source of the accessory connected to the heating element.
        /// </summary>
        /// <returns>The aux power source, or an empty string if no accessory is connected.</returns>
        private string GetAuxPowerConnected(Node heatingElement)
        {
            if (heatingElement.Connections.TryGetValue(_accessoriesRequireTreeInterfaceId, out Connection connection)
                && connection.Nodes.Any())
            {
                // Only the first accessory on the connection is read; if several are connected,
                // the others do not affect whether the element is counted.
                return connection.Nodes.First().PropertyBag.GetProperty<string>(FireModelDefinitions.AuxPowerSourceProperty);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Register message
        /// </summary>
        /// <param name="loop">The loop where the condition was violated.</param>
        /// <param name="capacity">Capacity of the heating element limit connection.</param>
        private void RegisterMessage(Node loop, int capacity)
        {
            string error = string.Format(Resources.HeatingElementLimitError, capacity);

            // The fixed key lets UnRegisterMessage remove exactly this message and no other error
            // registered on the loop.
            _modelErrorRegister.Register(loop, null, _heatingElementError, error,
                ErrorTypes.ErrorTexts | ErrorTypes.ShowAlwaysInToolTip);
        }

        /// <summary>
        /// Unregisters messages.
        /// </summary>
        /// <param name="loop">The loop.</param>
        private void UnRegisterMessage(Node loop)
        {
            _modelErrorRegister.Unregister(loop, _heatingElementError);
        }
    }
}
