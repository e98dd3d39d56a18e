namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Validation. Checks that the panel support enough remote indicators devices.
    /// </summary>
    internal class RemoteIndicatorsLimitHandler : IRuntimeChangePropertyObserver, IRuntimeChangeConnectionObserver, IPipelineCalculator, IRuntimeService
    {
        private const string ErrorId = nameof(RemoteIndicatorsLimitHandler);

        private readonly IRuntime _runtime;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _helper;
        private readonly IProductNameHander _productNameHandler;
        private readonly int _remoteIndicatorsId;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteIndicatorsLimitHandler"/> class.
        /// </summary>
        /// <param name="runtime">The runtime.</param>
        /// <param name="modelErrorRegister">The model error register.</param>
        /// <param name="changeController">The change controller.</param>
        /// <param name="helper">The model helper.</param>
        /// <param name="productNameHandler">The product name handler.</param>
        public RemoteIndicatorsLimitHandler(IRuntime runtime, IModelErrorRegister modelErrorRegister, IRuntimeChangeController changeController, IModelHelper helper, IProductNameHander productNameHandler)
        {
            ArgumentChecker.ThrowIfNullFast(changeController);
            ArgumentChecker.ThrowIfNullFast(helper);
            _runtime = runtime;
            _modelErrorRegister = modelErrorRegister;
            _helper = helper;
            _productNameHandler = productNameHandler;
            _remoteIndicatorsId = helper.GetInterfaceIdByName(FireModelDefinitions.RemoteIndicatorsInterface);

            changeController.SubscribePropertyChanged("Count", this);
            changeController.SubscribeConnectionChanged(_remoteIndicatorsId, this);
        }

        /// <summary>
        /// Changes the property.
        /// </summary>
        /// <param name="change">The change.</param>
        /// <param name="context">The search context.</param>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            // Changes on nodes not attached to the tree are ignored.
            if (!change.Node.IsRooted)
            {
                return;
            }

            // A changed panel, which offers the indicator interface (an up interface), queues
            // itself; a changed indicator, which connects through it (a down interface), queues
            // its parent.
            if (change.Node.ProductInfo.UpInterfaces.Any(IsRemoteIndicatorsInterface))
            {
                _runtime.AddToPipeline(this, change.Node);
            }
            else if (change.Node.ProductInfo.DownInterfaces.Any(IsRemoteIndicatorsInterface))
            {
                var network = _helper.GetParent(change.Node);
                _runtime.AddToPipeline(this, network);
            }
        }

        /// <summary>
        /// Changes the connection.
        /// </summary>
        /// <param name="change">The change.</param>
        /// <param name="context">The search context.</param>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            _runtime.AddToPipeline(this, change.RemoteNode);
        }

        /// <summary>
        /// Calculates the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="context">The search context.</param>
        public void Calculate(Node node, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            // The node's own Count is used as the limit of indicators it accepts.
            var indicatorsLimit = node.Count;
            var indicators = node.Connections[_remoteIndicatorsId].Nodes;
            var indicatorsCount = indicators.Sum(n => n.Count);
            // Old warnings are cleared on every indicator first, so a fixed overflow leaves none
            // behind.
            indicators.ForEach(n => _modelErrorRegister.Unregister(n, ErrorId));
            if (indicatorsCount <= indicatorsLimit)
            {
                return;
            }

            // Indicators are counted in order; example, limit 4 and counts 2, 2, 1: the third node
            // lifts the total to 5 and is the only one warned.
            var index = 0;
            foreach (var indicatorsNode in indicators)
            {
                index += indicatorsNode.Count;
                if (index > indicatorsLimit)
                {
                    var name = _productNameHandler.GetFullName(indicatorsNode);
                    var errorMessage = string.Format(Resources.RemoteIndicatorsLimitError, name, indicatorsCount, indicatorsLimit);
                    _modelErrorRegister.Register(indicatorsNode, null, ErrorId, errorMessage, ErrorTypes.Display | ErrorTypes.Undo | ErrorTypes.Warning);
                }
            }
        }

        private bool IsRemoteIndicatorsInterface(InterfaceInfo i)
        {
            return i.Id == _remoteIndicatorsId;
        }
    }
}
