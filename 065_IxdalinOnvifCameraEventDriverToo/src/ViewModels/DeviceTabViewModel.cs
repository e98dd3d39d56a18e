/*
 * Hosts a two-tab device view: a details tab listing ONVIF encoders and an edit tab for one
 * device's event mapping. UpdateEncodersList fetches the gateway device configuration through a
 * callback bridged into a task and hands the ONVIF encoders to the details view model. When the
 * details view raises EditTemplateClicked, the selected device becomes the editing device, its
 * connection state is mirrored, and the edit tab opens. When the edit view raises
 * SendToVsgClicked, the mapping is sent to that device and, if the user agrees, to online devices
 * of the same vendor and model, one blocking call at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.OnvifCameraEventDriverTool.Properties;
using Ixdalin.RcpProxy;
using Ixdalin.RcpProxy.Events;
using Ixdalin.RcpProxy.VsgDataStructures;
using log4net;
using System.Linq;
using System.Windows;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    public class DeviceTabViewModel : NotifyDataErrorInfoBase, IDisposable
    {
        /// <summary>
        /// Index 0 is the details tab and index 1 the edit tab; ShowDeviceTitle and the
        /// subscription logic in SelectedTabIndex test only for index 1.
        /// </summary>
        private const int DEVICE_DETAIL_TAB_INDEX = 0;
        private const int DEVICE_EDIT_TAB_INDEX = 1;

        private static readonly ILog logger = LogManager.GetLogger(typeof(DeviceTabViewModel));
        private readonly IVsgRcpManager rcpManager;

        private bool isDisposed;
        private int selectedTabIndex;
        private ConnectionState editingDeviceState;
        private DeviceDetailsListItem editingDevice;
        private string editingDeviceTemplateName;

        /// <summary>
        /// Holds the pending request of GetVsgDeviceConfig so Dispose can cancel it; it is null
        /// between requests.
        /// </summary>
        private TaskCompletionSource<RcpCallResponse> taskCompletionSource;

        public DeviceTabViewModel(IVsgRcpManager manager)
        {
            ArgumentGuard.VerifyNullObject(manager, "manager");

            // Set before the child view models exist, so the EditMappingViewModel null check in
            // the setter skips subscription here.
            SelectedTabIndex = DEVICE_DETAIL_TAB_INDEX;
            rcpManager = manager;

            DeviceDetailsViewModel = new DeviceDetailsViewModel(rcpManager);
            EditMappingViewModel = new EditMappingViewModel(rcpManager);
            // Both handlers are removed again in Dispose.
            DeviceDetailsViewModel.EditTemplateClicked += OnEditTemplateClicked;
            EditMappingViewModel.SendToVsgClicked += OnSendToVsgClicked;
        }

        #region IDispose implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing once isDisposed is set, and a call with disposing false
            // releases nothing.
            if (disposing && !isDisposed)
            {
                // EditMappingViewModel is detached and disposed only if a device was opened for
                // editing, because only then was ConnectionStateChanged hooked on editingDevice.
                if (editingDevice != null)
                {
                    EditMappingViewModel.SendToVsgClicked -= OnSendToVsgClicked;
                    EditMappingViewModel.Dispose();
                    editingDevice.ConnectionStateChanged -= OnEditingDeviceConnectionStateChanged;
                }

                if (DeviceDetailsViewModel != null)
                {
                    DeviceDetailsViewModel.EditTemplateClicked -= OnEditTemplateClicked;
                    DeviceDetailsViewModel.Dispose();
                    DeviceDetailsViewModel = null;
                }

                // Cancelling a pending config request makes the await in GetVsgDeviceConfig throw
                // a cancellation exception.
                if (taskCompletionSource != null)
                {
                    taskCompletionSource.TrySetCanceled();
                }

                isDisposed = true;
            }
        }

        #endregion IDispose implementation

        #region Properties

        public DeviceDetailsViewModel DeviceDetailsViewModel { get; set; }

        public EditMappingViewModel EditMappingViewModel { get; set; }

        public int SelectedTabIndex
        {
            get => selectedTabIndex;

            set
            {
                // ShowDeviceTitle depends on this index, so its change is raised by hand after
                // every set.
                SetProperty(ref selectedTabIndex, value);
                RaisePropertyChanged(nameof(ShowDeviceTitle));

                // The edit view model's events are live only while the edit tab is selected, and
                // its dirty flag is refreshed on every tab change.
                if (EditMappingViewModel != null)
                {
                    if (selectedTabIndex == DEVICE_EDIT_TAB_INDEX)
                    {
                        EditMappingViewModel.SubscribeEvents();
                    }
                    else
                    {
                        EditMappingViewModel.UnsubscribeEvents();
                    }
                    EditMappingViewModel.UpdateDirtyFlag();
                }
            }
        }

        public bool ShowDeviceTitle => selectedTabIndex == DEVICE_EDIT_TAB_INDEX;

        #endregion Properties

        #region Public methods

        public bool HasDirtyTemplate()
        {
            return DeviceDetailsViewModel.HasDirtyTemplate;
        }

        public ConnectionState EditingDeviceState
        {
            get => editingDeviceState;
            set => SetProperty(ref editingDeviceState, value);
        }

        public string EditingDeviceTemplateName
        {
            get => editingDeviceTemplateName;
            set => SetProperty(ref editingDeviceTemplateName, value);
        }

        #endregion Public methods

        #region Internal

        /// <summary>
        /// Callers cannot await this method; the result lands in DeviceDetailsViewModel. After
        /// Dispose it throws ObjectDisposedException.
        /// </summary>
        internal async void UpdateEncodersList()
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException(ToString());
            }

            RcpCallResponse deviceConfigResponse = await GetVsgDeviceConfig();
            // A null, failed or non-config response falls through to the error log; only non-null
            // encoders using the ONVIF protocol are passed on.
            if (deviceConfigResponse != null && deviceConfigResponse.IsSuccess)
            {
                VcsStreamingGatewayDeviceConfig deviceConfig = deviceConfigResponse?.Payload as VcsStreamingGatewayDeviceConfig;
                if (deviceConfig != null)
                {
                    var onvifCameraList = deviceConfig?.Encoders?.Where(x => x != null && x.CameraProtocol == CameraProtocol.Onvif);
                    DeviceDetailsViewModel.UpdateDevices(onvifCameraList);
                    return;
                }
            }

            logger.Error($"VSG is offline or unable to update encoders list. Action: {deviceConfigResponse?.Action}  ErrorCode: {deviceConfigResponse?.Status}.");
        }

        #endregion Internal

        #region Private Methods

        /// <summary>
        /// The callback completes taskCompletionSource through SetResult, and Dispose can cancel it
        /// while the request is pending.
        /// </summary>
        private async Task<RcpCallResponse> GetVsgDeviceConfig()
        {
            taskCompletionSource = new TaskCompletionSource<RcpCallResponse>();

            var task = taskCompletionSource.Task;
            var callback = new Action<RcpCallResponse>(taskCompletionSource.SetResult);

            await Task.Run((Action)delegate
            {
                try
                {
                    rcpManager.GetVsgDeviceConfig(callback);
                }
                catch (Exception ex)
                {
                    // A synchronous failure is stored on the task and also rethrown, so awaiting
                    // Task.Run throws it to the caller before the second await is reached.
                    taskCompletionSource.SetException(ex);
                    throw;
                }
            });

            // Task.Run only issues the request; awaiting the task then yields until the callback
            // delivers the response.
            var result = await task;

            // Cleared after completion so Dispose does not cancel a request that has already
            // finished.
            taskCompletionSource = null;
            return result;
        }

        private void OnEditTemplateClicked(object sender, MappingTemplate template)
        {
            // Only events from a DeviceDetailsViewModel are handled; the previous editing device
            // is unhooked first so state changes reach EditingDeviceState from one device only.
            if (sender is DeviceDetailsViewModel deviceDetailsViewModel && deviceDetailsViewModel != null)
            {
                if (editingDevice != null)
                {
                    editingDevice.ConnectionStateChanged -= OnEditingDeviceConnectionStateChanged;
                }

                editingDevice = deviceDetailsViewModel.SelectedDevice;
                editingDevice.ConnectionStateChanged += OnEditingDeviceConnectionStateChanged;
                // Title text, e.g. vendor V and model M give "V  M" with two spaces.
                EditingDeviceTemplateName = editingDevice.Vendor + "  " + editingDevice.Model;
                EditingDeviceState = editingDevice.ConnectionState;

                if (EditMappingViewModel != null)
                {
                    EditMappingViewModel.EditDevice(editingDevice, template);
                }
                // Switching tabs last makes the setter subscribe the edit view model's events
                // after EditDevice has loaded the device.
                SelectedTabIndex = DEVICE_EDIT_TAB_INDEX;
            }
        }

        private void OnEditingDeviceConnectionStateChanged(object sender, ConnectionState state)
        {
            EditingDeviceState = state;
        }

        /// <summary>
        /// Blocks the calling thread once per device until each response arrives; the summary
        /// message is marshalled to the UI thread.
        /// </summary>
        private void OnSendToVsgClicked(object sender, EditMappingViewModel.SendToVsgEventArgs eventArgs)
        {
            // A lazy query: Any, Count and the foreach each re-run it over Devices. It keeps
            // online devices other than the edited one whose model and vendor match, ignoring
            // case.
            var similarDevices = DeviceDetailsViewModel.Devices.Where(d => d.IsDeviceOnline)
                .Except(new List<DeviceDetailsListItem> { eventArgs.EditingOnvifDevice })
                .Where(d => string.Equals(d.Model, eventArgs.EditingOnvifDevice.Model, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(d.Vendor, eventArgs.EditingOnvifDevice.Vendor, StringComparison.OrdinalIgnoreCase));

            // Keyed by device, so each device is sent at most once; the edited device maps to the
            // template being edited.
            var sendForDevices = new Dictionary<DeviceDetailsListItem, MappingTemplate>();
            sendForDevices[eventArgs.EditingOnvifDevice] = eventArgs.EditingTemplate;

            if (similarDevices.Any())
            {
                var duplicateSendResult = MessageBox.Show(string.Format(Resources.SendToVSGForSimilarDevice, similarDevices.Count(), eventArgs.EditingOnvifDevice.Vendor, eventArgs.EditingOnvifDevice.Model), Resources.SendToVsg, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                // Cancel aborts the whole send, No sends only to the edited device, Yes also adds
                // a template for each similar device.
                if (duplicateSendResult == MessageBoxResult.Cancel)
                {
                    return;
                }
                else if (duplicateSendResult == MessageBoxResult.Yes)
                {
                    using (WaitCursor.ShowBusyCursor())
                    {
                        logger.Info($"Sending event mapping to {similarDevices.Count()} similar devices. (Vendor: {eventArgs.EditingOnvifDevice.Vendor}, Model: {eventArgs.EditingOnvifDevice.Model})");
                        foreach (DeviceDetailsListItem item in similarDevices)
                        {
                            // Each similar device gets its own clone with its ids rewritten,
                            // stored as a new inactive template that becomes active only if its
                            // send succeeds.
                            var map = eventArgs.EditingTemplate.OnvifDeviceMap.Clone();
                            UpdateDeviceIds(item, map);

                            var mappingTemplate = item.AddMappingTemplate(map, isActiveOnVsg: false);
                            sendForDevices[item] = mappingTemplate;
                        }
                    }
                }
            }

            List<DeviceDetailsListItem> failedDevices = new List<DeviceDetailsListItem>();

            using (WaitCursor.ShowBusyCursor())
            {
                foreach (var keyValuePair in sendForDevices)
                {
                    EventMappingConfig eventMappingConfig = new EventMappingConfig();
                    // Every sent map is marked Custom and sent in its own EventMappingConfig.
                    keyValuePair.Value.OnvifDeviceMap.MappingFileType = MappingFileType.Custom;
                    eventMappingConfig.OnvifDeviceMaps.Add(keyValuePair.Value.OnvifDeviceMap);

                    // The AutoResetEvent turns the callback into a blocking wait, so devices are
                    // sent strictly one after another; the result travels through
                    // eventArgs.IsSendSuccess, which is overwritten for each device.
                    var autoReset = new System.Threading.AutoResetEvent(initialState: false);
                    rcpManager.SetEventMappingConfig(eventMappingConfig, (RcpCallResponse rcpResponse) =>
                    {
                        eventArgs.IsSendSuccess = rcpResponse.IsSuccess;
                        autoReset.Set();
                    });

                    autoReset.WaitOne();
                    autoReset.Dispose();

                    // On success the previously active template is deactivated before the sent one
                    // is marked active and clean, leaving one active template per device.
                    if (eventArgs.IsSendSuccess)
                    {
                        if (keyValuePair.Key.TemplateActiveOnVsg != null)
                        {
                            keyValuePair.Key.TemplateActiveOnVsg.IsActiveOnVsg = false;
                        }

                        keyValuePair.Value.IsActiveOnVsg = true;
                        keyValuePair.Value.IsDirty = false;
                        keyValuePair.Key.ClearCustomMappingError();
                    }
                    else
                    {
                        failedDevices.Add(keyValuePair.Key);
                        logger.Warn($"Sending of event mapping to VSG failed for {keyValuePair.Key.DeviceName}.");
                    }
                }
            }

            // No failures gives one of two success texts, depending on whether more than one
            // device was sent. Failures with several devices show failed against sent, e.g. 1
            // failed of 3 formats SendToVSGFailedForSomeDevices with 1 and 3. A single failed
            // device gets SendToVSGFailed.
            HelperMethods.RunOnUIThread(() =>
            {
                if (!failedDevices.Any())
                {
                    if (sendForDevices.Count > 1)
                    {
                        MessageBox.Show(Resources.SendToVSGWithSimilarDevice, Resources.SendToVsg, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        MessageBox.Show(Resources.SendToVSGOneDevice, Resources.SendToVsg, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else if (sendForDevices.Count > 1)
                {
                    logger.Warn($"Sending of event mapping to VSG failed for {failedDevices.Count}.");
                    MessageBox.Show(string.Format(Resources.SendToVSGFailedForSomeDevices, failedDevices.Count, sendForDevices.Count), Resources.SendToVsg, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    logger.Warn($"Sending of event mapping to VSG failed.");
                    MessageBox.Show(Resources.SendToVSGFailed, Resources.SendToVsg, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            });

            // Refreshes the per-device custom mapping errors asynchronously on the UI thread after
            // the summary is shown.
            HelperMethods.RunOnUIThreadAsync(() => DeviceDetailsViewModel.DisplayCustomMappingErrors());
        }

        /// <summary>
        /// Rewrites a cloned map to fit a target device by position. Example: map with 4 cameras
        /// and device with 2: ids for cameras 0 and 1 are copied, entries 2 and 3 are removed,
        /// leaving 2. If the device has more cameras than the map, the extra ones get no entry.
        /// Inputs and relays follow the same rule.
        /// </summary>
        private void UpdateDeviceIds(DeviceDetailsListItem deviceDetails, OnvifDeviceEventMap onvifDeviceMap)
        {
            onvifDeviceMap.DeviceId = deviceDetails.OnvifDevice.DeviceId;

            int i = 0;
            for (; i < onvifDeviceMap.Cameras.Count && i < deviceDetails.OnvifDevice.Cameras.Count; i++)
            {
                onvifDeviceMap.Cameras[i].CameraId = deviceDetails.OnvifDevice.Cameras[i].CameraId;
            }

            // Removing at index i shifts later items down, so the loop deletes every entry from i
            // to the end.
            if (onvifDeviceMap.Cameras.Count > i)
            {
                while (i < onvifDeviceMap.Cameras.Count)
                {
                    onvifDeviceMap.Cameras.RemoveAt(i);
                }
            }

            i = 0;
            for (; i < onvifDeviceMap.Inputs.Count && i < deviceDetails.OnvifDevice.Inputs.Count; i++)
            {
                onvifDeviceMap.Inputs[i].InputId = deviceDetails.OnvifDevice.Inputs[i].InputId;
            }

            if (onvifDeviceMap.Inputs.Count > i)
            {
                while (i < onvifDeviceMap.Inputs.Count)
                {
                    onvifDeviceMap.Inputs.RemoveAt(i);
                }
            }

            i = 0;
            for (; i < onvifDeviceMap.Relays.Count && i < deviceDetails.OnvifDevice.Relays.Count; i++)
            {
                onvifDeviceMap.Relays[i].RelayId = deviceDetails.OnvifDevice.Relays[i].RelayId;
            }

            if (onvifDeviceMap.Relays.Count > i)
            {
                while (i < onvifDeviceMap.Relays.Count)
                {
                    onvifDeviceMap.Relays.RemoveAt(i);
                }
            }
        }
        #endregion Private Methods
    }
}
