/*
 * Adapts PropertyDisabledConnectionHandler to transmission paths. It supplies the base class with
 * the lines and 20 mA line-client interface ids, the watched UsedTransmissionPaths property name,
 * the error text and a per-node error id. The constructor also subscribes the handler to changes
 * of that property and to connection changes on the lines interface, so those events reach the
 * base class's observer logic.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using FireTextResources = Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class TransmissionPathDisabledConnectionHandler : PropertyDisabledConnectionHandler
    {
        public TransmissionPathDisabledConnectionHandler(IDisabledConnectionManager disabledConnectionManager,
            IProductNameHander productNameHandler, IRuntime runtime, IRuntimeChangeController runtimeChangeController,
            IModelHelper modelHelper, IModelErrorRegister modelErrorRegister) :
            base(disabledConnectionManager, productNameHandler, runtime, runtimeChangeController, modelHelper,
                modelErrorRegister)
        {
            _fpeHasLinesInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.Fpe5000UgmHasLinesInterface);
            _20mALineClientsInterfaceId =
                modelHelper.GetInterfaceIdByName(FireModelDefinitions.TwentymALineClients);

            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.UsedTransmissionPathsProperty,
                this);
            runtimeChangeController.SubscribeConnectionChanged(_fpeHasLinesInterfaceId, this);
        }

        protected override string ErrorMessage =>
            FireTextResources.Resources.TransmissionPathDisabledAndCannotBeUsed;

        protected override string ErrorId(Node node)
        {
            // Appending the node's DebugId to the class name gives every node its own source id,
            // so errors for different nodes don't replace one another.
            return ErrorSourceId + node.DebugId;
        }

        protected override int HasLinesInterfaceId()
        {
            return _fpeHasLinesInterfaceId;
        }

        protected override int LineClientsInterfaceId()
        {
            return _20mALineClientsInterfaceId;
        }

        protected override string PropertyToSubscribe()
        {
            return FireModelDefinitions.UsedTransmissionPathsProperty;
        }

        private const string ErrorSourceId = nameof(TransmissionPathDisabledConnectionHandler);
        private readonly int _fpeHasLinesInterfaceId;
        private readonly int _20mALineClientsInterfaceId;
    }
}
