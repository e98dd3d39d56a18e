/*
 * Base for handlers that enable or disable the lines connected to a node according to a count held
 * in one of the node's properties. Property and connection changes queue the node in the runtime
 * pipeline. Calculate then enables as many lines as the property allows, preferring lines with the
 * most children, and disables the rest. Subclasses supply the two interface ids, the property, the
 * error id and the message. Errors are registered on the parent of the affected node.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Abstract class PropertyDisabledConnectionHandler - required to enable/ disable modules based on property values.
    /// </summary>
    internal abstract class PropertyDisabledConnectionHandler : DisabledConnectionHandler, IRuntimeService,
        IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver, IPipelineCalculator
    {
        private readonly IProductNameHander _productNameHandler;
        private readonly IRuntime _runtime;
        private readonly IModelHelper _modelHelper;
        private readonly IModelErrorRegister _modelErrorRegister;

        public PropertyDisabledConnectionHandler(IDisabledConnectionManager disabledConnectionManager, IProductNameHander productNameHandler, IRuntime runtime,
            IRuntimeChangeController runtimeChangeController, IModelHelper modelHelper, IModelErrorRegister modelErrorRegister)
            : base(disabledConnectionManager)
        {
            _productNameHandler = productNameHandler;
            _runtime = runtime;
            _modelHelper = modelHelper;
            _modelErrorRegister = modelErrorRegister;
        }

        /// <summary>
        /// Format string that receives the parent's category name as its first argument.
        /// </summary>
        protected abstract string ErrorMessage { get; }

        /// <inheritdoc />
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            _runtime.AddToPipeline(this, change.Node);
        }

        /// <inheritdoc />
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // On disconnect, SetEnabled is applied to the remote node on the changed interface
            // before the node itself is queued for recalculation.
            if (!change.Connect)
            {
                SetEnabled(change.RemoteNode, change.Interface);
            }

            _runtime.AddToPipeline(this, change.Node);
        }

        /// <inheritdoc />
        public void Calculate(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // Nodes not attached to the model root are skipped.
            if (!node.IsRooted)
            {
                return;
            }

            var numberOfFreeLineClients = node.PropertyBag.GetProperty<int>(PropertyToSubscribe());

            // A node without a connection on the lines interface has nothing to distribute.
            if (!node.Connections.TryGetValue(HasLinesInterfaceId(), out var connection))
            {
                return;
            }

            // Lines are ranked by child count and copied to a list before the loop. For example,
            // two free clients and lines with 5, 3 and 1 children enable the first two and disable
            // the last. The sort is stable, so lines with equal counts keep their connection
            // order.
            foreach (var line in connection.Nodes.OrderByDescending(n => _modelHelper.GetChildren(n, DistributionUsage.All).Count()).ToList())
            {
                // Each line must have a connection on the line clients interface, otherwise the
                // indexer throws.
                var devices = line.Connections[LineClientsInterfaceId()].InterfaceInfo;
                if (numberOfFreeLineClients > 0)
                {
                    SetEnabled(line, devices);
                    numberOfFreeLineClients--;
                }
                else
                {
                    SetDisabled(line, devices);
                }
            }
        }

        public override void RegisterError(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            // The error is attached to the parent, or to the temporary parent, while the id still
            // comes from the node itself, so UnRegisterError can remove the same entry.
            var sourceNode = _modelHelper.GetParentOrTemp(node);
            var category = _productNameHandler.GetNameByAspects(sourceNode, "Category");
            var message = string.Format(ErrorMessage, category);
            var errorId = ErrorId(node);
            _modelErrorRegister.Register(sourceNode, null, errorId, message, ErrorTypes.Semantics | ErrorTypes.Custom, null);
        }

        public override void UnRegisterError(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);
            var sourceNode = _modelHelper.GetParentOrTemp(node);
            // Nothing is removed when the node has no parent.
            if (sourceNode is null)
            {
                return;
            }

            var errorId = ErrorId(node);
            _modelErrorRegister.Unregister(sourceNode, errorId);
        }

        /// <summary>
        /// HasLinesInterfaceId
        /// </summary>
        /// <returns>returns int</returns>
        protected abstract int HasLinesInterfaceId();

        /// <summary>
        /// LineClientsInterfaceId
        /// </summary>
        /// <returns>returns int</returns>
        protected abstract int LineClientsInterfaceId();

        /// <summary>
        /// PropertyToSubscribe
        /// </summary>
        /// <returns>returns string</returns>
        protected abstract string PropertyToSubscribe();

        /// <summary>
        /// Abstract error Id
        /// </summary>
        /// <param name="node">source Node</param>
        /// <returns>Error id</returns>
        protected abstract string ErrorId(Node node);
    }
}
