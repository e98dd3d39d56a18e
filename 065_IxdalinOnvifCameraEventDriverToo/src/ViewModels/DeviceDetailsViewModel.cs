/*
 * Shows the devices received from the gateway and manages the Onvif event mapping template for
 * each one. UpdateDevices rebuilds the Devices list, requests camera names, and then loads each
 * device's current event mapping one device at a time. Devices whose map is missing from a
 * successful response go into a retry list, and their mapping is fetched again when they report
 * Online. The Send command pushes each online device's selected template, if it is not already
 * active, one request at a time and then reports the result. Editing and importing work through
 * the selected device's templates, and the result is raised to the view or shared with similar
 * devices.
 */
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.Frontend.Framework.Wpf.Controls;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.RcpProxy;
using Ixdalin.RcpProxy.Events;
using Ixdalin.RcpProxy.VsgDataStructures;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using static Ixdalin.Infrastructure.ArgumentGuard.ArgumentGuard;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    /// <summary>
    /// Implements IDisposable so the owner can detach this view model from the rcp manager and
    /// dispose every device item it created.
    /// </summary>
    public class DeviceDetailsViewModel : NotifyDataErrorInfoBase, IDisposable
    {
        // **************************** Constructors ****************************
        public DeviceDetailsViewModel(IVsgRcpManager rcpManager)
        {
            VerifyNullObject(rcpManager, nameof(rcpManager));
            this.rcpManager = rcpManager;
            // Filled by the full mapping load when a device's map is absent from the reply, and
            // drained by the single-device reload once that map arrives; access goes through
            // syncObject.
            retryGetEventMapping = new List<DeviceDetailsListItem>();

            #region Initialize Collections
            Devices = new ObservableCollection<DeviceDetailsListItem>();
            #endregion

            #region Initialize Commands
            // WPF does not re-query these conditions by itself, so RaiseCanExecuteChanged is
            // called after a mapping load and on every gateway connection change. The
            // AllowDeviceEditing setter does not raise it.
            SendToVsgCommand = new DelegateCommand(OnSendToVsgCommand, () => rcpManager.IsConnected && AllowDeviceEditing);
            // Re-evaluated in the SelectedDevice setter, so the edit button follows the selection.
            EditMappingCommand = new DelegateCommand(OnEditMapping, () => SelectedDevice != null);
            #endregion

            if (this.rcpManager != null)
            {
                // Removed again in Dispose(true); without that, the manager would keep this
                // instance reachable and keep calling into it.
                this.rcpManager.ConnectionStateChanged += OnConnectionStateChanged;
            }
        }

        // **************************** API ****************************
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this); // To take this object off the finalization queue and prevent finalization code for this object
        }

        /// <summary>
        /// Cleanup runs only for disposing == true. isDisposed is set last and is read by the
        /// running mapping load, which stops before the next device's request.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                rcpManager.ConnectionStateChanged -= OnConnectionStateChanged;
                // Unhooks and disposes every item, so late device events cannot reach this view
                // model.
                ClearDevices();
                isDisposed = true;
            }
        }
        /// <summary>
        /// UpdateDevices clears and refills this same collection instead of replacing it, so
        /// bindings keep the same instance.
        /// </summary>
        public ObservableCollection<DeviceDetailsListItem> Devices
        {
            get;
            set;
        }


        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                SetProperty(ref message, value, nameof(Message));
            }
        }

        public CommonInfoCategory Category
        {
            get
            {
                return category;
            }
            set
            {
                SetProperty(ref category, value, nameof(Category));
            }
        }

        public DeviceDetailsListItem SelectedDevice
        {
            get
            {
                return selectedDevice;
            }
            set
            {
                SetProperty(ref selectedDevice, value, nameof(SelectedDevice));
                EditMappingCommand.RaiseCanExecuteChanged();
            }
        }

        public DelegateCommand SendToVsgCommand { get; }

        public DelegateCommand EditMappingCommand { get; }

        /// <summary>
        /// False for an empty list, because Any finds no item.
        /// </summary>
        public bool HasDirtyTemplate => Devices.Any(d => d.HasDirtyTemplate);

        /// <summary>
        /// Carries either the selected custom template or a freshly added custom clone of a
        /// preconfigured one (see OnEditMapping).
        /// </summary>
        public event EventHandler<MappingTemplate> EditTemplateClicked;

        public bool AllowDeviceEditing
        {
            get
            {
                return allowDeviceEditing;
            }
            set
            {
                SetProperty(ref allowDeviceEditing, value, nameof(AllowDeviceEditing));
            }
        }

        #region Non-Public methods
        /// <summary>
        /// Iterates a ToList snapshot so each item can be unhooked and disposed before the
        /// collection itself is cleared.
        /// </summary>
        internal void ClearDevices()
        {
            foreach (DeviceDetailsListItem device in Devices.ToList())
            {
                device.ConnectionStateChanged -= OnDeviceConnectionStateChanged;
                device.TemplatedImporting -= OnTemplatedImporting;
                device.Dispose();
            }

            Devices.Clear();
        }

        /// <summary>
        /// Replaces the whole device list with one item per encoder config. An empty input only
        /// clears the list and skips the mapping load.
        /// </summary>
        internal void UpdateDevices(IEnumerable<VcsStreamingGatewayEncoderConfig> devices)
        {
            VerifyNullObject(devices, nameof(devices));

            ClearDevices();

            if (devices != null && devices.Any())
            {
                foreach (var device in devices)
                {
                    var deviceItem = new DeviceDetailsListItem(device);
                    // Handlers are attached before the item is added, so connection changes and
                    // imports from any listed item reach this view model.
                    deviceItem.ConnectionStateChanged += OnDeviceConnectionStateChanged;
                    deviceItem.TemplatedImporting += OnTemplatedImporting;

                    // Each camera's name request is answered through the item's own
                    // CameraNameReceived callback, so names fill in later without blocking this
                    // loop.
                    foreach (var cameraConfig in device.Cameras)
                    {
                        // Acquire the device's camera name
                        rcpManager.GetCameraName(deviceItem.CameraNameReceived, cameraConfig.CameraId);
                    }

                    Devices.Add(deviceItem);
                }

                logger.InfoFormat("Total Onvif devices received from VSG: {0}.", Devices.Count);
                
                // Not awaited, because the method is async void. UpdateDevices returns while
                // mappings are still loading.
                UpdateEventMapping();
            }
        }


        /// <summary>
        /// Resets Message to empty with Info, then lists every device flagged with a custom mapping
        /// error. For flagged devices A and B, deviceIds becomes "A, B, " and the Substring trims
        /// the trailing ", " to give "A, B".
        /// </summary>
        public void DisplayCustomMappingErrors()
        {
            Message = string.Empty;
            Category = CommonInfoCategory.Info;
            bool showLoadErrorMesage = false;
            string deviceIds = string.Empty;
            foreach (DeviceDetailsListItem device in Devices.ToList())
            {
                if (device.CustomMappingError)
                {
                    deviceIds += device.DeviceIPAddres+ ", ";
                    showLoadErrorMesage = true;
                }
            }
            if (showLoadErrorMesage)
            {
                Category = CommonInfoCategory.Warning;
                // showLoadErrorMesage is set only after at least one "x, " was appended, so
                // Length-2 is never negative here.
                Message = Properties.Resources.CustomMappingErrorMessage + "\n\n" + deviceIds.Substring(0, deviceIds.Length-2);
                logger.Warn(Message);
            }
        }

        /// <summary>
        /// Loads mappings sequentially: each device's request is awaited before the next starts,
        /// under one busy cursor for the whole pass. A null or failed response just skips that
        /// device and does not add it to the retry list.
        /// </summary>
        private async void UpdateEventMapping()
        {
            Message = string.Empty;
            Category = CommonInfoCategory.Info;
            // Re-enables editing at the start of every full load; SendToVsgCommand is re-evaluated
            // once the loop ends.
            AllowDeviceEditing = true;

            using (WaitCursor.ShowBusyCursor())
            {
                foreach (DeviceDetailsListItem device in Devices.ToList())
                {
                    // Checked before each request, so disposal stops further requests; a request
                    // already awaited still gets processed.
                    if (isDisposed)
                    {
                        break;
                    }

                    var response = await GetEventMappingConfig(device.DeviceId);
                    if (response != null && response.IsSuccess)
                    {
                        var eventMappingConfig = response.Payload as EventMappingConfig;
                        if (eventMappingConfig != null)
                        {
                            // Guards the retry list, which the single-device reload may be
                            // changing from a connection-state callback.
                            lock (syncObject)
                            {
                                // The reply may contain several device maps, so the one matching
                                // this device's id is picked out.
                                var deviceMap = eventMappingConfig.OnvifDeviceMaps.FirstOrDefault(od => od.DeviceId == device.DeviceId);

                                if (deviceMap != null)
                                {
                                    device.AddMappingTemplate(deviceMap, true);
                                }
                                else
                                {
                                    if (!retryGetEventMapping.Contains(device))
                                    {
                                        retryGetEventMapping.Add(device);
                                    }
                                    logger.Warn($"Event mapping for device Id {device.DeviceId} does not received in event mapping configuration.");
                                }
                            }
                        }
                    }
                }
            }

            // Runs after the loop so the Send button and the warning message reflect the mappings
            // just loaded.
            SendToVsgCommand.RaiseCanExecuteChanged();
            DisplayCustomMappingErrors();
        }

        /// <summary>
        /// Retry to get event mapping for Offline device after it becomes Online.
        /// </summary>
        private async void OnDeviceConnectionStateChanged(object sender, ConnectionState state)
        {
            // Reacts only to transitions to Online, and only for devices in the retry list; other
            // devices and states are ignored.
            if (state == ConnectionState.Online)
            {
                DeviceDetailsListItem device = sender as DeviceDetailsListItem;
                if (device != null && retryGetEventMapping.Contains(device))
                {
                    await UpdateEventMapping(device);
                }
            }
        }

        /// <summary>
        /// Single-device reload used by the Online retry and after a send. The device leaves the
        /// retry list only once its map is found, so a failed or empty reply keeps it for the next
        /// Online transition. Remove does nothing for devices that were never queued.
        /// </summary>
        private async Task UpdateEventMapping(DeviceDetailsListItem device)
        {
            var response = await GetEventMappingConfig(device.DeviceId);
            if (response != null && response.IsSuccess)
            {
                var eventMappingConfig = response.Payload as EventMappingConfig;
                if (eventMappingConfig != null)
                {
                    var deviceMap = eventMappingConfig.OnvifDeviceMaps.FirstOrDefault(od => od.DeviceId == device.DeviceId);

                    if (deviceMap != null)
                    {
                        device.AddMappingTemplate(deviceMap, true);

                        lock (syncObject)
                        {
                            retryGetEventMapping.Remove(device);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends mappings only for online devices whose selected template is not yet active on the
        /// gateway. Each one goes in its own config and its own request, and the next request
        /// starts only after the previous reply.
        /// </summary>
        private void OnSendToVsgCommand()
        {
            var failedDevices = new List<DeviceDetailsListItem>();
            Dictionary<DeviceDetailsListItem, Tuple<MappingFileType, OnvifDeviceEventMap>> devicesToBeUpdated = new Dictionary<DeviceDetailsListItem, Tuple<MappingFileType, OnvifDeviceEventMap>>();
            List<DeviceDetailsListItem> getTemplateForApplyDefault = new List<DeviceDetailsListItem>();

            var onlineDevices = Devices.Where(d => d.IsDeviceOnline);
            if (onlineDevices.Any())
            {
                if (onlineDevices.Count() < Devices.Count)
                {
                    logger.Warn($"'{Devices.Count - onlineDevices.Count()}' device(s) are offline, Onvif event mapping is not sent for these devices.");
                }

                // Store previous state:
                //  * key => device associated with event mapping
                //  * value => Item1 = MappingFileType; Item2 = event mapping
                foreach (DeviceDetailsListItem device in onlineDevices)
                {
                    if (!device.SelectedTemplate.IsActiveOnVsg)
                    {
                        // Item1 records the file type before the Custom override below, so the
                        // failure branch can put it back.
                        devicesToBeUpdated[device] = new Tuple<MappingFileType, OnvifDeviceEventMap>(device.SelectedTemplate.OnvifDeviceMap.MappingFileType, device.SelectedTemplate.OnvifDeviceMap);

                        // For custom template, update the file type.
                        if (!device.SelectedTemplate.IsPreConfigured)
                        {
                            // Custom templates always go out with type Custom, and the open
                            // editor, if any, is told to refresh the map.
                            device.SelectedTemplate.OnvifDeviceMap.MappingFileType = MappingFileType.Custom;
                            device.SelectedTemplate.MappingTemplateEditor?.UpdateMappingTemplate();
                        }

                        var mapping = device.SelectedTemplate.OnvifDeviceMap;
                        // Do not set ApplyDefault true for custom template.
                        if (device.SelectedTemplate.IsPreConfigured && !device.SelectedTemplate.OnvifDeviceMap.ApplyDefault)
                        {
                            // The clone carries ApplyDefault = true while the template's own map
                            // keeps its flag; the entry is overwritten with the clone but keeps
                            // the original file type.
                            mapping = mapping.Clone();
                            mapping.ApplyDefault = true;
                            devicesToBeUpdated[device] = new Tuple<MappingFileType, OnvifDeviceEventMap>(device.SelectedTemplate.OnvifDeviceMap.MappingFileType, mapping);
                        }

                        if (mapping.IsEmpty)
                        {
                            // A device whose outgoing map is empty gets its mapping read back from
                            // the gateway after the send, unless its send fails.
                            getTemplateForApplyDefault.Add(device);
                        }
                    }
                }

                if (devicesToBeUpdated.Any())
                {
                    using (WaitCursor.ShowBusyCursor())
                    {
                        if (devicesToBeUpdated.Count < onlineDevices.Count())
                        {
                            logger.Info($"Sending Onvif event mapping for '{onlineDevices.Count() - devicesToBeUpdated.Count}' out of '{onlineDevices.Count()}' online device(s), mapping for remaining is up-to-date.");
                        }
                        foreach (var kvp in devicesToBeUpdated)
                        {
                            var eventMapConfig = new EventMappingConfig();
                            eventMapConfig.OnvifDeviceMaps.Add(kvp.Value.Item2);

                            AutoResetEvent autoReset = new AutoResetEvent(false);
                            var sendSuccess = false;
                            // Blocks the calling thread on autoReset until the callback reports;
                            // the callback sets autoReset exactly once, and if it never runs,
                            // WaitOne never returns.
                            rcpManager.SetEventMappingConfig(
                                eventMapConfig,
                                (rcpResponse) => {
                                    sendSuccess = rcpResponse.IsSuccess;
                                    autoReset.Set();
                                }
                                );
                            autoReset.WaitOne();
                            autoReset.Dispose();

                            if (sendSuccess)
                            {
                                // The previously active template is cleared first, so only the
                                // template just sent is flagged active for this device.
                                if (kvp.Key.TemplateActiveOnVsg != null)
                                {
                                    kvp.Key.TemplateActiveOnVsg.IsActiveOnVsg = false;
                                }

                                kvp.Key.SelectedTemplate.IsActiveOnVsg = true;
                                if (!kvp.Key.SelectedTemplate.IsPreConfigured) // to keep the 'IsDirty' state of selectedTemplate for PreConfigured mapping file(s)
                                {
                                    kvp.Key.SelectedTemplate.IsDirty = false;
                                }
                                kvp.Key.ClearCustomMappingError();
                            }
                            else
                            {
                                failedDevices.Add(kvp.Key);
                                // Restores the file type captured in Item1, undoing the Custom
                                // override for this device only.
                                kvp.Key.SelectedTemplate.OnvifDeviceMap.MappingFileType = kvp.Value.Item1;
                                logger.Warn("Sending of event mapping to VSG failed for device " + kvp.Key.DeviceName + ".");
                            }
                        }
                    }

                    if (!failedDevices.Any())
                    {
                        string userMessage = Properties.Resources.MsgSendToVsgSuccess;
                        // Devices.Count includes offline and up-to-date devices. With 3 devices
                        // and 2 sent, the message is formatted with 2 and 1.
                        if (devicesToBeUpdated.Count < Devices.Count)
                        {
                            userMessage = string.Format(Properties.Resources.MsgSendToVsgSuccessWithLessDevice, devicesToBeUpdated.Count, (Devices.Count - devicesToBeUpdated.Count));
                        }

                        HelperMethods.RunOnUIThread(() =>
                        {
                            MessageBox.Show(userMessage, Properties.Resources.SendToVsg, MessageBoxButton.OK, MessageBoxImage.Information);
                        });

                        logger.Info($"Event mapping configuration sending to VSG for {devicesToBeUpdated.Count} devices is successfully.");
                    }
                    else
                    {
                        HelperMethods.RunOnUIThread(() =>
                        {
                            MessageBox.Show(string.Format(Properties.Resources.MsgSendToVsgFailed, failedDevices.Count, Devices.Count),
                                Properties.Resources.SendToVsg, MessageBoxButton.OK, MessageBoxImage.Error);
                        });

                        logger.ErrorFormat("Event mapping configuration sending to VSG for {0} devices is unsuccessful.", failedDevices.Count);
                    }

                    // Refreshes the warning text, since successful sends may have cleared custom
                    // mapping error flags.
                    HelperMethods.RunOnUIThreadAsync(() =>
                    {
                        DisplayCustomMappingErrors();
                    }
                    );
                  
                    // Read-back runs on a background task, so the command returns without waiting
                    // for these replies.
                    Task.Run(() =>
                     {
                         GetDefaultTemplates(getTemplateForApplyDefault,failedDevices);
                     });
                }
                else
                {
                    // Reached when every online device's selected template is already active on
                    // the gateway.
                    MessageBox.Show(Properties.Resources.MsgNoNewMappingTemplate, Properties.Resources.SendToVsg, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show(Properties.Resources.MsgAllDevicesOffline, Properties.Resources.SendToVsg, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Reloads, one at a time, the mapping of each queued device whose send did not fail. A
        /// null or empty list does nothing.
        /// </summary>
        private async void GetDefaultTemplates(List<DeviceDetailsListItem> getTemplateForApplyDefault, List<DeviceDetailsListItem> failedDevices)
        {
            if (getTemplateForApplyDefault != null && getTemplateForApplyDefault.Any() && failedDevices != null)
            {
                foreach (DeviceDetailsListItem device in getTemplateForApplyDefault)
                {
                    if (!failedDevices.Contains(device))
                    {
                        await UpdateEventMapping(device);
                    }
                }
            }
        }

        /// <summary>
        /// Connection changes may arrive on a non-UI thread, so the command re-evaluation is
        /// marshalled to the UI thread.
        /// </summary>
        private void OnConnectionStateChanged(object sender, ConnectionStateChangeArgs e)
        {
            HelperMethods.RunOnUIThreadAsync(() =>
            {
                SendToVsgCommand.RaiseCanExecuteChanged();
            });
        }

        /// <summary>
        /// This method will wrap async call to RCP Proxy method and will return RcpCallResponse
        /// </summary>
        /// <returns>eventMappingConfig.</returns>
        private async Task<RcpCallResponse> GetEventMappingConfig(ushort deviceId = 0)
        {
            // Bridges the callback-based proxy call to an awaitable task: the callback's SetResult
            // supplies the response.
            var taskCompletionSource = new TaskCompletionSource<RcpCallResponse>();
            var task = taskCompletionSource.Task;

            Action<RcpCallResponse> callback = (rcpResponse) => taskCompletionSource.SetResult(rcpResponse);
            await Task.Run(() =>
            {
                try
                {
                    rcpManager.GetEventMappingConfig(callback, deviceId);
                }
                catch (RcpProxyException ex)
                {
                    // An RcpProxyException completes the task with null, which callers treat the
                    // same as a failed response.
                    taskCompletionSource.TrySetResult(null);
                    logger.Error("Error occurred while getting event map configuration.", ex);
                }
                catch (Exception ex)
                {
                    // Any other exception faults the source and is rethrown, so the awaited
                    // Task.Run throws into the caller.
                    taskCompletionSource.SetException(ex);
                    throw;
                }
            });

            // Awaits the source without blocking until the RCP callback or one of the catch
            // branches completes it. If neither happens, this call never completes.
            return await task;
        }

        /// <summary>
        /// Runs only for a selected template with a non-empty map. A preconfigured template is
        /// never edited in place: a Custom clone with a unique name is added to the device and
        /// edited instead.
        /// </summary>
        private void OnEditMapping()
        {
            if (SelectedDevice != null && SelectedDevice.SelectedTemplate != null && !SelectedDevice.SelectedTemplate.OnvifDeviceMap.IsEmpty)
            {
                MappingTemplate templateToEdit;

                if (SelectedDevice.SelectedTemplate.IsPreConfigured)
                {
                    var clonedMapping = SelectedDevice.SelectedTemplate.OnvifDeviceMap.Clone();
                    clonedMapping.MappingFileType = MappingFileType.Custom;
                    clonedMapping.MappingTableName = NextAvailableName(clonedMapping.MappingTableName);

                    templateToEdit = SelectedDevice.AddMappingTemplate(clonedMapping);
                }
                else
                {
                    templateToEdit = SelectedDevice.SelectedTemplate;
                }

                EditTemplateClicked?.Invoke(this, templateToEdit);
            }
        }

        /// <summary>
        /// Builds a template name not yet used by the selected device, compared ignoring case. With
        /// table "T" and "CopyOf T" already taken, the next try is "CopyOf T (1)", then "(2)", and
        /// so on until one is free.
        /// </summary>
        private string NextAvailableName(string mappingTableName)
        {
            var nextAvailableName = Properties.Resources.CopyOf + " " + mappingTableName;
            int postFixId = 1; // this is an indication of iteration, no of times for which copy occurs

            MappingTemplate mappingTemplate;

            while ((mappingTemplate = SelectedDevice.Templates.FirstOrDefault(t => t.Name.Equals(nextAvailableName, StringComparison.OrdinalIgnoreCase))) != null)
            {
                nextAvailableName = $"{Properties.Resources.CopyOf} {mappingTableName} ({postFixId++})";
            }

            return nextAvailableName;
        }

        /// <summary>
        /// Offered when a device imports a template. A null map is ignored; otherwise other devices
        /// with the same model and vendor, ignoring case, may receive it too.
        /// </summary>
        private void OnTemplatedImporting(object sender, TemplateImportEventArgs e)
        {
            if (e.DeviceEventMap == null)
            {
                return;
            }

            // A deferred query, evaluated again by Any, Count and the loop below against the
            // current Devices.
            var similarDevices = Devices.Where(d => d != sender 
                                                    && string.Equals(d.Model, e.Model, StringComparison.OrdinalIgnoreCase)
                                                    && string.Equals(d.Vendor, e.Vendor, StringComparison.OrdinalIgnoreCase));

            if (similarDevices.Any())
            {
                // Tells the importing device that other devices were found, whatever the user
                // answers.
                e.HasSimilarDevices = true;

                var result = MessageBox.Show($"{string.Format(Properties.Resources.MsgApplyToOtherSimilarDevices, similarDevices.Count(), e.DeviceEventMap.MappingTableName, e.Filename)}" 
                                             + "\n\n" + Properties.Resources.MsgImportYes + "\n" + Properties.Resources.MsgImportNo + "\n" + Properties.Resources.MsgImportCancel,
                                             Properties.Resources.ImportEMFFile,
                                             MessageBoxButton.YesNoCancel,
                                             MessageBoxImage.Question
                                             );

                if (result == MessageBoxResult.Cancel)
                {
                    // Cancel is passed back to the importing device through the event args; No
                    // leaves the import to the sender alone.
                    e.Cancel = true;
                }
                else if (result == MessageBoxResult.Yes)
                {
                    using (WaitCursor.ShowBusyCursor())
                    {
                        Task.Run(() =>
                        {
                            foreach (DeviceDetailsListItem device in similarDevices)
                            {
                                // GetDeviceMapping derives each similar device's own map from the
                                // imported one before it is added. Wait keeps the busy cursor up
                                // until every device is done.
                                device.AddMappingTemplate(device.GetDeviceMapping(e.DeviceEventMap), false);
                            }
                        }).Wait();
                    }
                }
            }
        }
        #endregion

        // **************************** Private fields ****************************
        private IVsgRcpManager rcpManager;
        DeviceDetailsListItem selectedDevice;
        private string message;
        private CommonInfoCategory category;
        private bool isDisposed;
        /// <summary>
        /// Devices awaiting a mapping retry; entries are added and removed under syncObject.
        /// </summary>
        private readonly List<DeviceDetailsListItem> retryGetEventMapping;
        private readonly object syncObject = new object();
        /// <summary>
        /// Starts true so editing is allowed before the first mapping load.
        /// </summary>
        private bool allowDeviceEditing = true;
        private static readonly ILog logger = LogManager.GetLogger(typeof(DeviceDetailsViewModel));
    }
}
