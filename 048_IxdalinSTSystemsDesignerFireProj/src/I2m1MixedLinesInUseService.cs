namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <inheritdoc />
    /// <summary>
    /// Displays error if there are mixed lines in use in the system for the I2M1.
    /// </summary>
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeChangeConnectionObserver" />
    /// <seealso cref="Ixdalin.ST.SystemsDesigner.Common.Model.IRuntimeService" />
    internal class I2m1MixedLinesInUseService : IRuntimeService, IRuntimeChangeConnectionObserver
    {
        private const string ErrorId = nameof(I2m1MixedLinesInUseService);
        private readonly IModelHelper _modelHelper;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly int _inputLineClientsInterfaceId;
        private readonly int _outputLineClientsInterfaceId;
        private readonly int _i2M1LineRequiresTreeInterfaceId;

        /// <summary>
        /// Initializes a new instance of the <see cref="I2m1MixedLinesInUseService"/> class.
        /// </summary>
        /// <param name="modelHelper">The model helper.</param>
        /// <param name="runtimeHelper">The runtime helper.</param>
        /// <param name="runtimeChangeController">The runtime change controller.</param>
        /// <param name="modelErrorRegister">The model error register.</param>
        public I2m1MixedLinesInUseService(IModelHelper modelHelper, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController, IModelErrorRegister modelErrorRegister)
        {
            _modelHelper = modelHelper;
            _modelErrorRegister = modelErrorRegister;
            _inputLineClientsInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1InputLineClientsInterface);
            _outputLineClientsInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1OutputLineClientsInterface);
            _i2M1LineRequiresTreeInterfaceId = _modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1LineRequiresTreeInterface);
            runtimeChangeController.SubscribeConnectionChanged(_inputLineClientsInterfaceId, this);
            runtimeChangeController.SubscribeConnectionChanged(_outputLineClientsInterfaceId, this);
        }

        /// <summary>
        /// Called when [connection changed].
        /// </summary>
        /// <param name="change">The change.</param>
        /// <param name="context">The search context.</param>
        public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            var client = change.RemoteNode;
            // The warning belongs to the module that owns the changed line, not to the device.
            var module = _modelHelper.GetParent(client);
            // The warning is cleared first so that emptying either line removes it.
            _modelErrorRegister.Unregister(module, ErrorId);
            // It is raised only while both the input and the output line hold devices at the same
            // time.
            if (I2M1Helper.HasDevicesInOutputLine(module, _modelHelper) && I2M1Helper.HasDevicesInInputLine(module, _modelHelper))
            {
                _modelErrorRegister.Register(module, null, ErrorId, Resources.I2m1MixedUsedLines, ErrorTypes.Display | ErrorTypes.Log | ErrorTypes.Warning);
            }
        }
    }
}
