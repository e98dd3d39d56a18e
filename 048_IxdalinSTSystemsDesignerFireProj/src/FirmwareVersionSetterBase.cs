/*
 * Shared flow for the firmware version setters. PropertyChanged skips initialization changes and
 * non-string values, then calls RegisterInfoMessage before ShowPopupMessage. Popups are shown
 * asynchronously, and their results are handled in ContinueWith callbacks. Those callbacks hand
 * undo work and any follow-up popup to the UI context through the dispatcher. Cancel on an
 * OK/Cancel question reverts the edit, while Continue on the maintenance notice leads to
 * ShowPopupQuestion.
 */
using System;
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.UI;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal abstract class FirmwareVersionSetterBase
    {
        private readonly IUndoRedoManager _undoRedoManager;
        private readonly IDispatcherWrapper _dispatcherWrapper;
        private readonly IPopupManager _popupManager;
        private readonly ILogger _logger;
        /// <summary>
        /// Bound once in the constructor to MaintenancePopupResultAction, so subclasses can pass it
        /// to CreateMaintenancePopup.
        /// </summary>
        protected readonly Action<Task<PopupResults>> _maintenancePopupResult;

        protected abstract void ShowPopupMessage(Node system, string firmwareVersion);

        protected abstract void ShowPopupQuestion();

        protected abstract void RegisterInfoMessage(string firmwareVersion);

        protected FirmwareVersionSetterBase(IUndoRedoManager undoRedoManager, IDispatcherWrapper dispatcherWrapper, IPopupManager popupManager, ILogger logger)
        {
            _undoRedoManager = undoRedoManager;
            _dispatcherWrapper = dispatcherWrapper;
            _popupManager = popupManager;
            _logger = logger;

            _maintenancePopupResult = MaintenancePopupResultAction;
        }

        protected void PropertyChanged(RuntimeChangeProperty change)
        {
            // Without this check, values set while the model is initialized would open popups
            // during loading.
            if (change.Initialization)
            {
                return;
            }

            string firmwareVersion = change.NewValue as string;
            if (firmwareVersion != null)
            {
                Node system = change.Node.RuntimeContext.Runtime.Root;
                RegisterInfoMessage(firmwareVersion);
                ShowPopupMessage(system, firmwareVersion);
            }
        }

        protected void CreateMaintenancePopup(Action<Task<PopupResults>> resultAction)
        {
            var popup = new ConfirmationPopup(
                Resources.FirmwareVersionUpdateMaintenancePopup,
                string.Empty,
                PopupResults.Continue,
                _logger)
            { MinWidth = 500, TextAlignment = "Left" };
            // The callback runs when the dialog task completes, and only a Continue result leads
            // on to the question.
            _popupManager.ShowDialog(popup).ContinueWith(resultAction);
        }
        
        protected void CreatePopup(string message, string question)
        {
            var popup = new ConfirmationPopup(message, question, PopupResults.Ok | PopupResults.Cancel, _logger) { MinWidth = 500 };
            _popupManager.ShowDialog(popup).ContinueWith(PopupResultAction);
        }

        protected void PopupResultAction(Task<PopupResults> res)
        {
            // Example: the user sets a version and cancels the question. Undo restores the
            // previous value, then the last RedoStack entry is removed so the cancelled change is
            // not offered for redo. OK leaves the edit in place.
            if (res.Result == PopupResults.Cancel)
            {
                _dispatcherWrapper.InvokeInUIContext(
                    () =>
                    {
                        _undoRedoManager.Undo();
                        _undoRedoManager.RedoStack.RemoveAt(_undoRedoManager.RedoStack.Count - 1);
                    });
            }
        }

        protected void MaintenancePopupResultAction(Task<PopupResults> res)
        {
            if (res.Result == PopupResults.Continue)
            {
                _dispatcherWrapper.InvokeInUIContext(
                    () => { ShowPopupQuestion(); });
            }
        }
    }
}
