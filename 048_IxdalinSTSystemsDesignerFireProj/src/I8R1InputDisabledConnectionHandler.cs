/*
 * Configures the shared disabled-connection handling of PropertyDisabledConnectionHandler for the
 * used-inputs property, using its own pair of interfaces. The constructor resolves both interface
 * ids by name and then subscribes this instance to property and connection changes. It reuses the
 * input error text, and the overrides give the base class the per-node error id, both interface
 * ids and the property name.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Establish a connection between a model element and the disabled interface
    /// and assigns the disable error to configuration management.
    /// </summary>
    internal class I8R1InputDisabledConnectionHandler : PropertyDisabledConnectionHandler
    {
        private const string ErrorSourceId = nameof(I8R1InputDisabledConnectionHandler);

        private readonly int _i8r1HasLinesInterfaceId;
        private readonly int _i8r1LineClientsInterfaceId;
        

        public I8R1InputDisabledConnectionHandler(
            IDisabledConnectionManager disabledConnectionManager,
            IProductNameHander productNameHandler,
            IRuntime runtime,
            IRuntimeChangeController runtimeChangeController,
            IModelHelper modelHelper,
            IModelErrorRegister modelErrorRegister)
            : base(disabledConnectionManager, productNameHandler, runtime, runtimeChangeController, modelHelper, modelErrorRegister)
        {
            // Both ids must be resolved before the subscriptions below, because the connection
            // subscription uses the has-lines id.
            _i8r1HasLinesInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.I8R1HasLinesInterface);
            _i8r1LineClientsInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.I8R1LineClientsInterface);

            // Reading the property name from PropertyToSubscribe keeps the subscription and the
            // override on the same value.
            runtimeChangeController.SubscribePropertyChanged(PropertyToSubscribe(), this);
            runtimeChangeController.SubscribeConnectionChanged(_i8r1HasLinesInterfaceId, this);
        }

        protected override string ErrorMessage => Resources.InputDisabledAndCannotBeUsed;

        protected override string ErrorId(Node node)
        {
            // The class-name prefix separates these ids from the I2M1 input handler's ids, which
            // share the same error message.
            return ErrorSourceId + node.DebugId;
        }

        protected override int HasLinesInterfaceId()
        {
            return _i8r1HasLinesInterfaceId;
        }

        protected override int LineClientsInterfaceId()
        {
            return _i8r1LineClientsInterfaceId;
        }

        protected override string PropertyToSubscribe()
        {
            return FireModelDefinitions.UsedInputsProperty;
        }
    }
}
