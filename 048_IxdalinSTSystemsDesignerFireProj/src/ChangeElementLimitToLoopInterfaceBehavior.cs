using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Behavior which validates connection between loop and linear heat elements.
    /// In case the maximum number of elements for the connection cannot be satisfied, the number is replaced with a lower number which can be satisfied.
    /// The Registered error is deleted when Validator is executed again. 
    /// </summary>
    public class ChangeElementLimitToLoopInterfaceBehavior : IRuntimeService, IRuntimeInterfaceBehavior,
        IRuntimeInterfaceDisconnectingBehavior
    {
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _modelHelper;
        private readonly int _changeElementLimitToLoopInterfaceId;
        private readonly string _elementLimitToLoopUpdatedMessage = Resources.ElementLimitToLoopUpdatedMessage;
        private readonly int _productLoopLimitationsAttributeId;


        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeElementLimitToLoopInterfaceBehavior"/> class.
        /// </summary>
        public ChangeElementLimitToLoopInterfaceBehavior(IRuntimeHelper runtimeHelper,
            IModelErrorRegister modelErrorRegister, IModelHelper modelHelper,
            IRuntimeChangeController runtimeChangeController)
        {
            modelHelper.ThrowIfNullFast();
            runtimeChangeController.ThrowIfNullFast();
            this._runtimeHelper = runtimeHelper;
            this._modelErrorRegister = modelErrorRegister;
            this._modelHelper = modelHelper;
            this._productLoopLimitationsAttributeId =
                modelHelper.GetAttributeId(FireModelDefinitions.ProductLoopLimitationsAttribute);
            this._changeElementLimitToLoopInterfaceId =
                _modelHelper.GetInterfaceIdByName(FireModelDefinitions.ChangeElementLimitToLoopInterfaceId);
        }

        #endregion Constructor

        /// <summary>
        /// Used to connect a linear heat element by default when a loop is connected.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="interfaceInfo">The interface info.</param>
        /// <param name="context">The context.</param>
        /// <returns>
        /// Signals if this was planned to be satisfied.
        /// </returns>
        public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
        {
            node.ThrowIfNullFast();
            context.ThrowIfNullFast();
            interfaceInfo.ThrowIfNullFast();

            if (node.IsRooted)
            {
                //find out whether there are any network node connected
                var newLoop = _modelHelper.GetScopedParents(node).First(i =>
                    i.Connections.Any(c => c.Value.InterfaceInfo.Id == interfaceInfo.Id));

                _runtimeHelper.Connect(node, interfaceInfo, newLoop, context);
                // The flag is set before the message is registered, and Disconnected clears both
                // together, so the flag and the info message stay in step.
                newLoop.PropertyBag.SetProperty(FireModelDefinitions.ChangeElementLimitToLoopProperty, true);
                //Register the error
                RegisterMessage(newLoop, _elementLimitToLoopUpdatedMessage);
            }

            // True is returned even for an unrooted node, where nothing was connected.
            return true;
        }

        /// <summary>
        /// Deletes the Registered error when no linear heat element is connected to the loop anymore.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="interfaceInfo">The interface info.</param>
        /// <param name="host">The host.</param>
        public void Disconnected(Node node, InterfaceInfo interfaceInfo, Node host)
        {
            node.ThrowIfNullFast();
            host.ThrowIfNullFast();
            // Other linear heat elements may still hang on the loop, so the flag and message are
            // kept until the last one is gone.
            if (!ThereIsLinearHeat(host))
            {
                host.PropertyBag.SetProperty(FireModelDefinitions.ChangeElementLimitToLoopProperty, false);
                UnRegisterMessage(host);
            }
        }

        /// <summary>
        /// Checks if loop is connected with Linear Heat.
        /// </summary>
        /// <param name="loop">The loop.</param>
        /// <returns></returns>
        private bool ThereIsLinearHeat(Node loop)
        {
            // A missing key, a null connection and an empty node list all count as no linear heat.
            return loop.Connections.TryGetValue(_changeElementLimitToLoopInterfaceId, out var connection) &&
                connection != null && connection.Nodes.Any();
        }

        /// <summary>
        /// Registers the message to the model error register. 
        /// </summary>
        /// <param name="loop">The loop.</param>
        /// <param name="message">The message.</param>
        private void RegisterMessage(Node loop, string message)
        {
            // Unregistering first keeps a single message per loop when SatisfyBacklog runs again
            // for the same loop.
            this._modelErrorRegister.Unregister(loop, FireModelDefinitions.ChangeElementLimitToLoopProperty);
            var errorMessage = FormatErrorMessage(loop, message);
            this._modelErrorRegister.Register(loop, null,
                FireModelDefinitions.ChangeElementLimitToLoopProperty, errorMessage, ErrorTypes.Info);
        }

        /// <summary>
        /// Unregisters the message from model error registery.
        /// </summary>
        /// <param name="loop">The loop.</param>
        private void UnRegisterMessage(Node loop)
        {
            this._modelErrorRegister.Unregister(loop, FireModelDefinitions.ChangeElementLimitToLoopProperty);
        }

        /// <summary>
        /// Formatting of error message.
        /// </summary>
        /// <param name="loop">The loop.</param>
        /// <param name="message">The message.</param>
        /// <returns>message in proper format.</returns>
        private string FormatErrorMessage(Node loop, string message)
        {
            var loopName = loop.PropertyBag.GetProperty<string>("GivenName");
            // Placeholders: {0} is the loop's GivenName, {1} the linear heat product Ctn, {2} the
            // loop limit. GetLinearHeat can return null, in which case reading Ctn throws.
            return string.Format(message, loopName, GetLinearHeat().Ctn, GetLimit(loop));
        }

        /// <summary>
        /// Gets the linear heat which can be connected to loop.
        /// </summary>
        /// <returns></returns>
        private ProductInfo GetLinearHeat()
        {
            // This takes the first product anywhere in the model exposing the interface as a down
            // interface, not the one actually connected.
            var product = _modelHelper.AllProducts.FirstOrDefault(s =>
                s.DownInterfaces.Any(i => i.Id == _changeElementLimitToLoopInterfaceId));
            return product;
        }

        /// <summary>
        /// Gets the connection limit.
        /// </summary>
        /// <param name="loop">The loop.</param>
        /// <returns></returns>
        private int GetLimit(Node loop)
        {
            // First throws if no child of the loop carries the loop-limitations attribute. The
            // attribute is read twice because the predicate discards its value.
            var limitedChild = _modelHelper.GetChildren(loop).First(node =>
                node.ProductInfo.Attributes.TryGet(_productLoopLimitationsAttributeId, out int _));
            limitedChild.ProductInfo.Attributes.TryGet(_productLoopLimitationsAttributeId, out int limit);
            // This is the limit of the first matching child only; later children with other limits
            // are ignored.
            return limit;
        }
    }
}
