namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <inheritdoc />
    /// <summary>
    /// Displays a cable information if any remote service is in the model.
    /// </summary>
    /// <seealso cref="T:Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangeConnectionObserver" />
    /// <seealso cref="T:Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeService" />
    public class RemoteServiceInfoCableHadler : IRuntimeService, IRuntimeChangeConnectionObserver
    {
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IModelHelper _helper;
        private readonly int _remoteServicesCableInfoInterfaceId;
        private readonly IRuntimeChangeController _runtimeChangeController;
        private const string InfoRj45CableRemoteService = nameof(InfoRj45CableRemoteService);

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteServiceInfoCableHadler" /> class.
        /// </summary>
        /// <param name="modelErrorRegister">The model error register.</param>
        /// <param name="modelHelper">The model helper.</param>
        /// <param name="runtimeChangeController">The runtime change controller.</param>
        public RemoteServiceInfoCableHadler(IModelErrorRegister modelErrorRegister, IModelHelper modelHelper, IRuntimeChangeController runtimeChangeController)
        {
            ArgumentChecker.ThrowIfNullFast(modelErrorRegister);
            ArgumentChecker.ThrowIfNullFast(modelHelper);
            _modelErrorRegister = modelErrorRegister;
            _helper = modelHelper;
            _runtimeChangeController = runtimeChangeController;
            _remoteServicesCableInfoInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.RemoteServicesCableInfoInterface);
            _runtimeChangeController.SubscribeConnectionChanged(_remoteServicesCableInfoInterfaceId, this);
        }

        /// <summary>
        /// Changes the connection.
        /// </summary>
        /// <param name="change">The change.</param>
        /// <param name="context">The search context.</param>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            // The single information entry sits on the root and is cleared on every change so it
            // shows only while a matching product remains.
            _modelErrorRegister.Unregister(change.Node.RuntimeContext.Runtime.Root, InfoRj45CableRemoteService);
            // Only direct children of the root are checked for a product offering the cable
            // interface.
            if (_helper.GetChildren(change.Node.RuntimeContext.Runtime.Root).Any(x => x.ProductInfo.DownInterfaces.Any(i => i.Id == _remoteServicesCableInfoInterfaceId)))
            {
                _modelErrorRegister.Register(change.Node.RuntimeContext.Runtime.Root, null, InfoRj45CableRemoteService, Resources.NetworkingGateWayCableInfo, ErrorTypes.Display | ErrorTypes.Warning | ErrorTypes.Log);
            }
        }
    }
}
