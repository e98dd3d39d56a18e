/*
 * Configures the shared disabled-connection handling of PropertyDisabledConnectionHandler for the
 * used-inputs property. The constructor resolves two interface ids by name, then registers this
 * instance for changes of that property and for connection changes on the has-lines interface. The
 * overrides supply everything else the base class needs: the error text, a per-node error id, both
 * interface ids and the property name.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Establish a connection between a model element and the disabled interface
    /// and assigns the disable error to configuration management.
    /// </summary>
    internal class I2M1InputsDisabledConnectionHandler : PropertyDisabledConnectionHandler
    {
        private const string ErrorSourceId = nameof(I2M1InputsDisabledConnectionHandler);

        private readonly int _inputHasLinesInterfaceId;
        private readonly int _inputLineClientsInterfaceId;
        

        public I2M1InputsDisabledConnectionHandler(
            IDisabledConnectionManager disabledConnectionManager,
            IProductNameHander productNameHandler,
            IRuntime runtime,
            IRuntimeChangeController runtimeChangeController,
            IModelHelper modelHelper,
            IModelErrorRegister modelErrorRegister)
            : base(disabledConnectionManager, productNameHandler, runtime, runtimeChangeController, modelHelper, modelErrorRegister)
        {
            // Both ids must be resolved before the subscriptions below, because the connection
            // subscription uses the has-lines id; subscribing first would register the field's
            // default of zero.
            _inputHasLinesInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1InputHasLinesInterface);
            _inputLineClientsInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1InputLineClientsInterface);

            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.UsedInputsProperty, this);
            runtimeChangeController.SubscribeConnectionChanged(_inputHasLinesInterfaceId, this);
        }

        protected override string ErrorMessage => Resources.InputDisabledAndCannotBeUsed;

        protected override string ErrorId(Node node)
        {
            // Prefixing the class name keeps this handler's error ids apart from other handlers'
            // ids for the same node, since DebugId alone is shared across handlers.
            return ErrorSourceId + node.DebugId;
        }

        protected override int HasLinesInterfaceId()
        {
            return _inputHasLinesInterfaceId;
        }

        protected override int LineClientsInterfaceId()
        {
            return _inputLineClientsInterfaceId;
        }

        protected override string PropertyToSubscribe()
        {
            return FireModelDefinitions.UsedInputsProperty;
        }
    }
}
