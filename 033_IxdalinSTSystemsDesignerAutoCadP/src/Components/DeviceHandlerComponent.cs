/*
 * Keeps the project view model in step with AutoCAD documents by reacting to block service events.
 * A new document adds a project built from the drawing's existing devices. An update replaces that
 * project's device list and resyncs the summary, a save writes the project through the gateway,
 * and a close removes it. StartWorkspace and EndWorkspace initialize and terminate the block
 * service. Each handler logs start and finish, and any exception is logged and shown as a general
 * error alert instead of propagating.
 */
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services;

using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.TextResources;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Components
{
    public class DeviceHandlerComponent : IDeviceHandler
    {
        private readonly IBlockService _blockService;
        private readonly IProjectViewModel _projectViewModel;
        private readonly IGatewayService _gatewayService;
        private readonly ILogService _logService;
        private readonly IDialogService _dialogService;
        private readonly IPaletteService _paletteService;

        public DeviceHandlerComponent(
            IBlockService blockService, 
            IProjectViewModel projectViewModel, 
            IGatewayService gatewayService, 
            ILogService logService,
            IDialogService dialogService,
            IPaletteService paletteService)
        {
            _blockService = blockService;
            _projectViewModel = projectViewModel;
            _gatewayService = gatewayService;
            _logService = logService;
            _dialogService = dialogService;
            _paletteService = paletteService;

            // The handlers are attached at construction, so they are already in place before
            // StartWorkspace initializes the block service.
            _blockService.SavedDocument += OnSavedDocument;
            _blockService.ClosedDocument += OnClosedDocument;
            _blockService.NewDocument += OnNewDocument;
            _blockService.UpdatedDocument += OnUpdatedDocument;
            
        }

        /// <summary>
        /// Called when the An AutoCad or document has been open.
        /// </summary>
        public void StartWorkspace()
        {
            try
            {
                _logService.LogAction(LogService.Start);
                _blockService.Initialize();
            }
            catch (System.Exception e)
            {
                // HandleError logs and alerts, and the finally block still logs Finish afterwards.
                HandleError(e, "StartWorkspace");
            }
            finally
            {
                _logService.LogAction(LogService.Finish);
            }
        }
        /// <summary>
        /// Called when the AutoCad document closes.
        /// </summary>
        public void EndWorkspace()
        {
            try
            {
                _logService.LogAction(LogService.Start);
                _blockService.Terminate();
            }
            catch (System.Exception e)
            {
                HandleError(e, "EndWorkspace");
            }
            finally
            {
                _logService.LogAction(LogService.Finish);

            }
        }
        #region Event Handlers
        /// <summary>
        /// Called after the AutoCad document has been saved.
        /// Saves the project through the gateway service.
        /// </summary>
        
        private void OnSavedDocument(object sender, DocumentEventArgs e)
        {
            try
            {
                _logService.LogAction(LogService.Start);

                // In case we close the palette, we patch the iterations on "Save as" situations.
                if (!_paletteService.IsVisible)
                {
                    // OnUpdatedDocument does nothing while the palette is hidden, so the device
                    // list can lag behind the drawing. Refreshing here makes the saved project
                    // match the drawing.
                    _projectViewModel.RefreshDevices();
                }
                // The project is looked up by the event's document, the same key that
                // OnNewDocument adds under and OnClosedDocument removes.
                var project = _projectViewModel.FireSystemWorkspace[e.Document];
                _gatewayService.SaveProject(e.FilePath, project);
            }
            catch (System.Exception ex)
            {
                HandleError(ex, "OnSavedDocument");
            }
            finally
            {
                _logService.LogAction(LogService.Finish);

            }
        }
        private void OnUpdatedDocument(object sender, DocumentEventArgs e)
        {
            // The return comes before the try, so a hidden palette means no logging and no device
            // update. OnSavedDocument makes up for this with a refresh at save time.
            if (!_paletteService.IsVisible)
            {
                return;
            }

            try
            {
                _logService.LogAction(LogService.Start);
                
                // The whole device collection is replaced with a new ObservableCollection of the
                // drawing's current devices, and SyncSummary is then called so the summary follows
                // the new list.
                _projectViewModel.FireSystemWorkspace[e.Document].Devices = new System.Collections.ObjectModel.ObservableCollection<DeviceModel>(_blockService.GetExistingDevices());
                _projectViewModel.SyncSummary();
            }
            catch (System.Exception ex)
            {
                HandleError(ex, "OnUpdatedDocument");
            }
            finally
            {
                _logService.LogAction(LogService.Finish);

            }
        }
        private void OnClosedDocument(object sender, DocumentEventArgs e)
        {
            try
            {
                _logService.LogAction(LogService.Start);
                
                _projectViewModel.RemoveProject(e.Document);
            }
            catch (System.Exception ex)
            {
                HandleError(ex, "OnClosedDocument");
            }
            finally
            {
                _logService.LogAction(LogService.Finish);

            }
        }
        private void OnNewDocument(object sender, DocumentEventArgs e)
        {
            try
            {
                _logService.LogAction(LogService.Start);
                
                // A new document starts with a project that holds only the devices already in the
                // drawing. Its other ProjectModel properties keep their defaults.
                _projectViewModel.AddProject(
                    e.Document, 
                    new ProjectModel
                    {
                        Devices = new System.Collections.ObjectModel.ObservableCollection<DeviceModel>(_blockService.GetExistingDevices())
                    });
            }
            catch (System.Exception ex)
            {
                HandleError(ex, "OnNewDocument");
            }
            finally
            {
                _logService.LogAction(LogService.Finish);
            }
        }
        #endregion

        /// <summary>
        /// Every handler shares this error path: the exception is logged with the action name, then
        /// a general error alert is shown.
        /// </summary>
        private void HandleError(System.Exception ex, string action)
        {
            _logService.Error(ex, action);
            _dialogService.ShowAlert(TextResources.Resources.GeneralError);
        }
    }
}
