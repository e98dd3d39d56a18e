/*
 * Reacts to edits of the Avenar firmware version property made after model loading. For each
 * non-null string value passed on by the base class, RegisterInfoMessage replaces the
 * informational message on the runtime root, then ShowPopupMessage picks a dialog. The compatible
 * version first shows a maintenance notice and, only after Continue, the downgrade question. Any
 * other value shows the upgrade question at once. Cancelling either question undoes the edit
 * through the base class.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class FirmwareVersionAvenarSetter : FirmwareVersionSetterBase, IRuntimeService, IRuntimeChangePropertyObserver
    {
        private readonly ILocalizationService _localizationService;
        private readonly IModelErrorRegister _modelErrorRegister;
        private readonly IRuntime _runtime;

        public FirmwareVersionAvenarSetter(
            IRuntimeChangeController changeController,
            IRuntime runtime,
            IPopupManager popupManager,
            ILogger logger,
            IUndoRedoManager undoRedoManager,
            IDispatcherWrapper dispatcherWrapper,
            ILocalizationService localizationService,
            IModelErrorRegister modelErrorRegister)
            : base(undoRedoManager, dispatcherWrapper, popupManager, logger)
        {
            _runtime = runtime;
            _localizationService = localizationService;
            _modelErrorRegister = modelErrorRegister;

            changeController.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionAvenar, this);
        }

        /// <summary>
        /// Both arguments must be non-null, although only the change is passed on to the shared
        /// base logic.
        /// </summary>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(change);
            ArgumentChecker.ThrowIfNullFast(context);
            PropertyChanged(change);
        }

        protected override void ShowPopupMessage(Node system, string firmwareVersion)
        {
            // Example: choosing the compatible version opens the maintenance popup and then
            // ShowPopupQuestion. Choosing the latest version, or any other string, goes straight
            // to CreateUpgradePopup.
            if (firmwareVersion == FireModelDefinitions.FirmwareVersionAvenarCompatibleVersion)
            {
                CreateMaintenancePopup(_maintenancePopupResult);
                return;
            }

            CreateUpgradePopup();
        }

        protected override void ShowPopupQuestion()
        {
            // Fills the placeholders with the localized names of the compact and modular Avenar
            // panels and the compatible version text, and the title names the same version.
            var questionMessage = string.Format(
                Resources.FirmwareVersionAvenarDowngradeQuestionPopup,
                _localizationService.GetValue("AvenarCompactFirePanel"),
                _localizationService.GetValue("AvenarModularFirePanel"),
                Resources.FirmwareVersionAvenarCompatibleVersion);
            var message = string.Format(
                Resources.FirmwareVersionAvenarUpdateQuestionPopupTitle,
                Resources.FirmwareVersionAvenarCompatibleVersion);
            CreatePopup(questionMessage, message);
        }

        protected override void RegisterInfoMessage(string firmwareVersion)
        {
            var system = _runtime.Root;
            // Unregistering by the class-name id first makes each edit replace the message instead
            // of adding another. The new message has no property, and the stored firmware value is
            // used as a localization key.
            _modelErrorRegister.Unregister(system, nameof(FirmwareVersionAvenarSetter));

            var message = string.Format(Resources.FirmwareVersionAvenarUpdateInfoMessage, _localizationService.GetValue(firmwareVersion));
            _modelErrorRegister.Register(system, null, nameof(FirmwareVersionAvenarSetter), message, ErrorTypes.DistributedModel | ErrorTypes.Information, null);
        }

        private void CreateUpgradePopup()
        {
            // Same layout as the downgrade question but naming the latest version.
            // PopupResultAction in the base class handles the OK and Cancel results.
            var questionMessage = string.Format(
                Resources.FirmwareVersionAvenarUpgradeQuestionPopup,
                _localizationService.GetValue("AvenarCompactFirePanel"),
                _localizationService.GetValue("AvenarModularFirePanel"),
                Resources.FirmwareVersionAvenarLatestVersion);
            var message = string.Format(Resources.FirmwareVersionAvenarUpdateQuestionPopupTitle, Resources.FirmwareVersionAvenarLatestVersion);
            CreatePopup(questionMessage, message);
        }
    }
}
