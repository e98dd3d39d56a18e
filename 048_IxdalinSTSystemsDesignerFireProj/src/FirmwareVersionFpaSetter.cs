/*
 * Reacts to edits of the FPA firmware version property made after model loading. For each non-null
 * string value passed on by the base class, RegisterInfoMessage replaces the informational message
 * on the runtime root, then ShowPopupMessage chooses a dialog. Moving to the latest version shows
 * a maintenance notice and, after Continue, the update question. Any other value shows the
 * downgrade question at once. Cancelling either question undoes the edit through the base class.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class FirmwareVersionFpaSetter : FirmwareVersionSetterBase, IRuntimeService, IRuntimeChangePropertyObserver
    {
        /// <summary>
        /// nameof makes each constant equal to its own name, and that text is then used as a
        /// localization key.
        /// </summary>
        private const string BomTemplateName = nameof(BomTemplateName);
        private const string BomNotAvailablePrefix = nameof(BomNotAvailablePrefix);
        private readonly IRuntime _runtime;
        private readonly ILocalizationService _localizationService;
        private readonly IModelErrorRegister _modelErrorRegister;

        public FirmwareVersionFpaSetter(IRuntimeChangeController changeController,
            IRuntime runtime, IPopupManager popupManager, ILogger logger,
            IUndoRedoManager undoRedoManager, IDispatcherWrapper dispatcherWrapper,
            ILocalizationService localizationService, IModelErrorRegister modelErrorRegister)
            : base(undoRedoManager, dispatcherWrapper, popupManager, logger)
        {
            // Checked because it is used right away for the subscription below.
            ArgumentChecker.ThrowIfNullFast(changeController);
            _runtime = runtime;
            _localizationService = localizationService;
            _modelErrorRegister = modelErrorRegister;
            changeController.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);
            PropertyChanged(change);
        }

        protected override void ShowPopupMessage(Node system, string firmwareVersion)
        {
            // Example: selecting the latest version goes through the maintenance popup to
            // ShowPopupQuestion. Selecting the legacy version, or any other string, opens
            // CreateDowngradePopupFpa.
            if (firmwareVersion == FireModelDefinitions.FirmwareVersionFpaLatest)
            {
                CreateMaintenancePopup(_maintenancePopupResult);
                return;
            }

            CreateDowngradePopupFpa();
        }

        protected override void ShowPopupQuestion()
        {
            // Five placeholders: the localized loop and modular panel names, the latest version
            // text, the premium license text, and the localized BOM template name.
            string questionMessage = string.Format(Resources.FirmwareVersionUpdatePopup,
                    _localizationService.GetValue("LoopFirePanel"),
                    _localizationService.GetValue("ModularFirePanel"),
                    Resources.FirmwareVersionFpaLatest, Resources.PremiumLicense,
                    _localizationService.GetValue(BomTemplateName));
            string message = string.Format(Resources.FirmwareVersionUpdatePopupQuestion, Resources.FirmwareVersionFpaLatest);
            CreatePopup(questionMessage, message);
        }

        protected override void RegisterInfoMessage(string firmwareVersion)
        {
            var system = _runtime.Root;
            // Unregistering by the class-name id first makes each edit replace the message instead
            // of adding another. The new firmware value is itself passed to localization as a key.
            _modelErrorRegister.Unregister(system, nameof(FirmwareVersionFpaSetter));

            string message = string.Format(Resources.FirmwareVersionUpdateInfoMessage, _localizationService.GetValue(firmwareVersion));
            _modelErrorRegister.Register(system, null, nameof(FirmwareVersionFpaSetter), message, ErrorTypes.DistributedModel | ErrorTypes.Information, null);
        }

        private void CreateDowngradePopupFpa()
        {
            // Names the legacy version and adds the localized BOM prefix text next to the BOM
            // template name.
            var questionMessage = string.Format(Resources.FirmwareVersionDowngradePopup,
                _localizationService.GetValue("LoopFirePanel"),
                _localizationService.GetValue("ModularFirePanel"),
                Resources.FirmwareVersionLegacy,
                _localizationService.GetValue(BomNotAvailablePrefix),
                _localizationService.GetValue(BomTemplateName));
            string message = string.Format(Resources.FirmwareVersionUpdatePopupQuestion, Resources.FirmwareVersionLegacy);
            CreatePopup(questionMessage, message);
        }
    }
}
