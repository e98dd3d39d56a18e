/*
 * Reacts to user changes of the FirmwareVersionFpa property by posting an info message on the
 * model root and asking the user to confirm the firmware change. The constructor subscribes to the
 * change controller, so each change reaches PropertyChanged. For a non-initialization change with
 * a string value, it registers the message and then shows an update popup for the latest version
 * or a downgrade popup for any other value. When the user cancels, the popup continuation undoes
 * the change on the UI thread and drops the last redo entry.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// This service handle the logic for set the firmwareVersionFpa
    /// </summary>
    internal class FirmwareVersionSetter : IRuntimeService, IRuntimeChangePropertyObserver
    {
        /// <summary>
        /// These are localization keys, not display text; they are resolved through the
        /// localization service when a popup message is built.
        /// </summary>
        private const string BomTemplateName = "BomTemplateName";
        private const string BomNotAvailablePrefix = "BomNotAvailablePrefix";

        private readonly IRuntimeChangeController _changeController;
        private readonly IRuntime _runtime;
        private readonly IPopupManager _popupManager;
        private readonly ILogger _logger;
        private readonly IUndoRedoManager _undoRedoManager;
        private readonly IDispatcherWrapper _dispatcherWrapper;
        private readonly ILocalizationService _localizationService;
        private readonly IModelErrorRegister _modelErrorRegister;

        public FirmwareVersionSetter(IRuntimeChangeController changeController, IRuntime runtime, IPopupManager popupManager, ILogger logger, IUndoRedoManager undoRedoManager, IDispatcherWrapper dispatcherWrapper, ILocalizationService localizationService, IModelErrorRegister modelErrorRegister)
        {
            changeController.ThrowIfNullFast();

            this._changeController = changeController;
            this._runtime = runtime;
            this._popupManager = popupManager;
            this._logger = logger;
            this._undoRedoManager = undoRedoManager;
            this._dispatcherWrapper = dispatcherWrapper;
            this._localizationService = localizationService;
            this._modelErrorRegister = modelErrorRegister;

            this._changeController.SubscribePropertyChanged(FireModelDefinitions.FirmwareVersionFpa, this);
        }

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            // Values set during initialization produce no message and no popup.
            if (change.Initialization)
            {
                return;
            }

            // Non-string values are ignored entirely.
            if (change.NewValue is string version)
            {
                this.RegisterInfoMessage(version);

                if (version == FireModelDefinitions.FirmwareVersionFpaLatest)
                {
                    this.CreateUpdatePopup();
                }
                else
                {
                    this.CreateDowngradePopup();
                }
            }
        }

        private void CreateUpdatePopup()
        {
            // The arguments are the two panel names, the target version, the license name and the
            // BOM template name, and their order must match the placeholders in the resource
            // string.
            var message = string.Format(
                Resources.FirmwareVersionUpdatePopup,
                this._localizationService.GetValue("LoopFirePanel"),
                this._localizationService.GetValue("ModularFirePanel"),
                Resources.FirmwareVersionFpaLatest,
                Resources.PremiumLicense,
                this._localizationService.GetValue(BomTemplateName));
            var question = string.Format(Resources.FirmwareVersionUpdatePopupQuestion, Resources.FirmwareVersionFpaLatest);
            this.CreatePopup(message, question);
        }

        private void CreateDowngradePopup()
        {
            var message = string.Format(
                Resources.FirmwareVersionDowngradePopup,
                this._localizationService.GetValue("LoopFirePanel"),
                this._localizationService.GetValue("ModularFirePanel"),
                Resources.FirmwareVersionLegacy,
                this._localizationService.GetValue(BomNotAvailablePrefix),
                this._localizationService.GetValue(BomTemplateName));
            // Reuses the update question resource, filled here with the legacy version name.
            var question = string.Format(Resources.FirmwareVersionUpdatePopupQuestion, Resources.FirmwareVersionLegacy);
            this.CreatePopup(message, question);
        }

        private void CreatePopup(string message, string question)
        {
            var popup = new ConfirmationPopup(message, question, PopupResults.Ok | PopupResults.Cancel, this._logger) { MinWidth = 500 };
            Task<PopupResults> task = this._popupManager.ShowDialog(popup);
            // The dialog is not awaited; its result is handled in a continuation, so
            // PropertyChanged returns before the user answers.
            task.ContinueWith(this.PopupResultAction);
        }

        private void RegisterInfoMessage(string version)
        {
            // Unregistering first means a repeated change replaces the earlier firmware message on
            // the root instead of adding another.
            this._modelErrorRegister.Unregister(this._runtime.Root, "FirmwareVersionSetter");
            var message = string.Format(Resources.FirmwareVersionUpdateInfoMessage, this._localizationService.GetValue(version));
            this._modelErrorRegister.Register(this._runtime.Root, null, "FirmwareVersionSetter", message, ErrorTypes.Info);
        }

        private void PopupResultAction(Task<PopupResults> res)
        {
            // Only Cancel reverts the change; Ok keeps the new version.
            if (res.Result == PopupResults.Cancel)
            {
                // The continuation may run off the UI thread, so the undo is marshalled through
                // the dispatcher.
                this._dispatcherWrapper.InvokeInUIContext(() =>
                {
                    this._undoRedoManager.Undo();
                    // Removing the last redo entry right after the undo keeps the cancelled change
                    // from being redone.
                    this._undoRedoManager.RedoStack.RemoveAt(this._undoRedoManager.RedoStack.Count - 1);
                });
            }
        }
    }
}
