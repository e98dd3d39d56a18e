/*
 * Supplies the base handler with the settings for HVRelay inputs on IM: the has-lines and
 * line-clients interface ids, the used-inputs property name, the error text and a per-node error
 * id. It subscribes to changes of UsedInputsProperty and to connection changes on the has-lines
 * interface, so either kind of change reaches this handler.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class HvRelayInputsImDisabledConnectionHandler : PropertyDisabledConnectionHandler
    {
        private const string ErrorSourceId = nameof(HvRelayInputsImDisabledConnectionHandler);
        private readonly int _inputHasLinesInterfaceId;
        private readonly int _inputLineClientsInterfaceId;

        public HvRelayInputsImDisabledConnectionHandler(IDisabledConnectionManager disabledConnectionManager,
            IProductNameHander productNameHandler, IRuntime runtime, IRuntimeChangeController runtimeChangeController,
            IModelHelper modelHelper, IModelErrorRegister modelErrorRegister)
            : base(disabledConnectionManager, productNameHandler, runtime, runtimeChangeController, modelHelper, modelErrorRegister)
        {
            // Both ids are resolved once by name and then returned by the overrides below.
            _inputHasLinesInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.HVRelayInputIMHasLinesInterface);
            _inputLineClientsInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.HVRelayInputLineClientsForRHVInterface);

            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.UsedInputsProperty, this);
            runtimeChangeController.SubscribeConnectionChanged(_inputHasLinesInterfaceId, this);
        }

        protected override string ErrorMessage => Resources.InputDisabledAndCannotBeUsed;

        /// <summary>
        /// The class name followed by the node's DebugId, so DebugId 42 gives
        /// HvRelayInputsImDisabledConnectionHandler42. Each node gets its own error entry, separate
        /// from the ids of the output handlers.
        /// </summary>
        protected override string ErrorId(Node node)
        {
            return ErrorSourceId + node.DebugId.ToString();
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
