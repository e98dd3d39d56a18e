/*
 * Supplies the base handler with the settings for HVRelay outputs on IM: the has-lines and
 * line-clients interface ids, the used-outputs property name, the error text and a per-node error
 * id. It subscribes to changes of UsedOutputsProperty and to connection changes on the IM
 * has-lines interface, so either kind of change reaches this handler.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class HvRelayOutputsImDisabledConnectionHandler : PropertyDisabledConnectionHandler
    {
        private const string ErrorSourceId = nameof(HvRelayOutputsImDisabledConnectionHandler);
        private readonly int _outputHasLinesInterfaceId;
        private readonly int _outputLineClientsInterfaceId;

        public HvRelayOutputsImDisabledConnectionHandler(IDisabledConnectionManager disabledConnectionManager,
            IProductNameHander productNameHandler, IRuntime runtime, IRuntimeChangeController runtimeChangeController,
            IModelHelper modelHelper, IModelErrorRegister modelErrorRegister)
            : base(disabledConnectionManager, productNameHandler, runtime, runtimeChangeController, modelHelper, modelErrorRegister)
        {
            // Both ids are resolved once by name, using the ForRHV line-clients interface, and
            // then returned by the overrides below.
            _outputHasLinesInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.HVRelayOutputIMHasLinesInterface);
            _outputLineClientsInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.HVRelayOutputLineClientsForRHVInterface);

            runtimeChangeController.SubscribePropertyChanged(FireModelDefinitions.UsedOutputsProperty, this);
            runtimeChangeController.SubscribeConnectionChanged(_outputHasLinesInterfaceId, this);
        }

        protected override string ErrorMessage => Resources.OutputDisabledAndCannotBeUsed;

        /// <summary>
        /// The class name followed by the node's DebugId, so DebugId 42 gives
        /// HvRelayOutputsImDisabledConnectionHandler42. This keeps its entries apart from those of
        /// the PM output handler, which watches the same property.
        /// </summary>
        protected override string ErrorId(Node node)
        {
            return ErrorSourceId + node.DebugId.ToString();
        }

        protected override int HasLinesInterfaceId()
        {
            return _outputHasLinesInterfaceId;
        }

        protected override int LineClientsInterfaceId()
        {
            return _outputLineClientsInterfaceId;
        }

        protected override string PropertyToSubscribe()
        {
            return FireModelDefinitions.UsedOutputsProperty;
        }
    }
}
