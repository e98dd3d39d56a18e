/*
 * Wraps one ONVIF encoder from the gateway configuration as a bindable list entry. It connects to
 * the device through a proxy, tracks its online and offline state, and holds the event-mapping
 * templates shown for it. The constructor adds a default template, starts the connection and wires
 * the import and export commands. A failed or dropped connection starts a one-minute timer that
 * reconnects. Import schema-checks and deserializes an .emf XML file, compares it with the
 * device's vendor and model, lets TemplatedImporting listeners cancel, then turns it into a
 * per-device custom template. Export writes the selected template back out as .emf XML.
 */
namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    using Ixdalin.Frontend.Framework.Wpf;
    using Ixdalin.Infrastructure.ArgumentGuard;
    using Ixdalin.OnvifCameraEventDriverTool.Common;
    using Ixdalin.OnvifCameraEventDriverTool.Models;
    using Ixdalin.OnvifCameraEventDriverTool.Properties;
    using Ixdalin.OnvifProxy;
    using Ixdalin.RcpProxy.Events;
    using Ixdalin.RcpProxy.VsgDataStructures;
    using log4net;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Timers;
    using System.Windows;
    using System.Windows.Threading;
    using System.Xml.Serialization;
    
    public class DeviceDetailsListItem : BindableBase, IDisposable
    {
        /// <summary>
        /// One logger is shared by every instance, so each message includes the device IP, ID and
        /// name to tell devices apart.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(DeviceDetailsListItem));

        /// <summary>
        /// Created on the first ConnectCamera call and reused by every retry; Dispose releases it
        /// and sets it to null.
        /// </summary>
        private OnvifDeviceProxy onvifDeviceProxy;
        private string vendor;
        private string model;

        private MappingTemplate selectedTemplate;
        /// <summary>
        /// Kept as a separate reference so AddMappingTemplate can remove this placeholder once the
        /// gateway reports an active preconfigured template.
        /// </summary>
        private readonly MappingTemplate applyDefaultTemplate;
        private bool isSelected;
		/// <summary>
		/// Set only in Dispose; OnConnectionStateChanged checks it so a disconnect during teardown
		/// does not restart the retry timer.
		/// </summary>
		private bool isDisconnectRequested;
		private bool isDisposed;
        /// <summary>
        /// Retry timer, started only after a failure and stopped in its own handler, so each
        /// failure gives a single reconnect attempt a minute later. Being a System.Timers.Timer,
        /// its Elapsed handler runs on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer cameraConnectTimer;
        private ConnectionState connectionState;
        private bool customMappingError;
        
        /// <summary>
        /// Raised from the ConnectionState setter, and only when the value actually differs from
        /// the previous one.
        /// </summary>
        public event EventHandler<ConnectionState> ConnectionStateChanged;

        /// <summary>
        /// Raised during import before the template is added; handlers can set Cancel to stop the
        /// import or HasSimilarDevices to suppress the success message.
        /// </summary>
        public event EventHandler<TemplateImportEventArgs> TemplatedImporting;

        public DeviceDetailsListItem(VcsStreamingGatewayEncoderConfig onvifDevice)
        {
            // A null config throws here, before any other member touches it.
            ArgumentGuard.VerifyNullObject(onvifDevice, nameof(onvifDevice));

            this.OnvifDevice = onvifDevice;
            this.Templates = new ObservableCollection<MappingTemplate>();

            // The placeholder starts as both the only entry in Templates and the selection, and it
            // carries ApplyDefault so export skips it.
            selectedTemplate = applyDefaultTemplate = new MappingTemplate
            {
                Name = Resources.DefaultTemplateText,
                IsPreConfigured = true,
                OnvifDeviceMap = new OnvifDeviceEventMap()
                {
                    DeviceId = OnvifDevice.DeviceId,
                    ApplyDefault = true,
                    MappingFileType = MappingFileType.Default,
                }
            };
            Templates.Add(selectedTemplate);

            // 60000 ms is the one-minute retry delay named in the failure log message.
            cameraConnectTimer = new System.Timers.Timer(60000);
            cameraConnectTimer.Elapsed += OnCameraConnectTimerElapsed;

            this.Vendor = Resources.NotAvailable;
            this.Model = Resources.NotAvailable;
            this.DeviceName = string.IsNullOrEmpty(onvifDevice.DeviceName) ? Resources.NotAvailable : onvifDevice.DeviceName;
            // The Uri constructor throws for a malformed DeviceUrl, so a bad URL fails
            // construction before any connection is attempted.
            Uri url = new Uri(OnvifDevice.DeviceUrl);
            this.DeviceIPAddres = url.Host.ToString();

            // The connection is only started here; its outcome arrives later through
            // OnDeviceConnected.
            ConnectCamera();

            ImportFileCommand = new DelegateCommand(() => OnImportEmfFile());
            ExportFileCommand = new DelegateCommand(() => OnExportEmfFile());
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

		protected virtual void Dispose(bool disposing)
		{
			// A second call, or a call with disposing false, does nothing.
			if (disposing && !isDisposed)
			{
				cameraConnectTimer.Stop();
				cameraConnectTimer.Dispose();

				// Set before the proxy is disposed, so a state change reported during disposal
				// leaves the timer stopped.
				isDisconnectRequested = true;
                onvifDeviceProxy.DeviceConnected -= OnDeviceConnected;
				onvifDeviceProxy?.Dispose();
				onvifDeviceProxy = null;

				isDisposed = true;
			}
		}


        public DelegateCommand ImportFileCommand { get; }

        public DelegateCommand ExportFileCommand { get; }

        public string DeviceName { get; private set; }

        public UInt16 DeviceId => OnvifDevice.DeviceId;

        public string DeviceIPAddres { get; set; }

        public string Vendor 
        { 
            get { return this.vendor; }
            set { SetProperty(ref this.vendor, value); }
        }

        public string Model 
        { 
            get { return this.model; }
            set { SetProperty(ref this.model, value); }
            
        }

        public bool IsSelected 
        { 
            get { return this.isSelected; }
            set 
            {
                SetProperty(ref this.isSelected, value);
                // ShowActionButtons depends on IsSelected, so bindings are told it may have
                // changed as well.
                RaisePropertyChanged(nameof(ShowActionButtons));
            }
        }

        public bool IsDeviceOnline => connectionState == ConnectionState.Online;

        public bool CustomMappingError
        {
            get { return this.customMappingError; }
            set { SetProperty(ref this.customMappingError, value); }
        }

        public bool ShowActionButtons
        {
            get
            {
                // Import and export buttons show only for the selected row while the device is
                // online.
                return IsSelected && IsDeviceOnline;
            }
        }

        public ConnectionState ConnectionState
        {
            get { return this.connectionState; }
            set
            {
                // The old value is captured before SetProperty overwrites it, so the event can
                // fire only on a real change. The derived-property notifications are raised on
                // every set, even an unchanged one.
                var currentConnectionState = connectionState;
                SetProperty(ref this.connectionState, value);
                RaisePropertyChanged(nameof(IsDeviceOnline));
                RaisePropertyChanged(nameof(ShowActionButtons));

                if (currentConnectionState != connectionState)
                {
                    ConnectionStateChanged?.Invoke(this, connectionState);
                }
            }
        }

        public ObservableCollection<MappingTemplate> Templates { get; private set; }

        public MappingTemplate SelectedTemplate 
        { 
            get => this.selectedTemplate;
            set
            {
                SetProperty(ref this.selectedTemplate, value);
            }
        
        }

        /// <summary>
        /// Null when no template is marked active on the gateway, for example while only the
        /// default placeholder exists.
        /// </summary>
        public MappingTemplate TemplateActiveOnVsg => Templates.FirstOrDefault(t => t.IsActiveOnVsg);

        public VcsStreamingGatewayEncoderConfig OnvifDevice { get; private set; }
        
        public bool HasDirtyTemplate => Templates.Any(t => t.IsDirty);

        public OnvifDeviceProxy OnvifDeviceProxy => onvifDeviceProxy;        

        /// <summary>
        /// Updates the name in place on the matching camera config; an unknown ID or a null Cameras
        /// list is ignored.
        /// </summary>
        public void CameraNameReceived(ushort cameraId, string cameraName)
        {
            VcsStreamingGatewayCameraConfig camera = OnvifDevice.Cameras?.FirstOrDefault(c => c.CameraId == cameraId);

            if (camera != null)
            {
                camera.CameraName = cameraName;
            }
        }

        /// <summary>
        /// CustomMappingError is set on the calling thread, while Templates, Vendor, Model and
        /// SelectedTemplate change inside the delegate handed to HelperMethods.RunOnUIThreadAsync.
        /// Only a template that is active on the gateway updates Vendor, Model and the error flag.
        /// </summary>
        public MappingTemplate AddMappingTemplate(OnvifDeviceEventMap onvifDeviceMap, bool isActiveOnVsg = false)
        {
            var template = new MappingTemplate
                {
                    IsActiveOnVsg = isActiveOnVsg,
                    Name = onvifDeviceMap.MappingTableName,
                    IsPreConfigured = onvifDeviceMap.MappingFileType != MappingFileType.Custom,
                    OnvifDeviceMap = onvifDeviceMap
                };

            if (isActiveOnVsg)
            {
                this.CustomMappingError = onvifDeviceMap.CustomMappingError;
            }

            HelperMethods.RunOnUIThreadAsync(() =>
                {
                    if (isActiveOnVsg)
                    {
                        if (!string.IsNullOrEmpty(onvifDeviceMap.Manufacturer))
                        {
                            Vendor = onvifDeviceMap.Manufacturer;
                        }

                        if (!string.IsNullOrEmpty(onvifDeviceMap.Model))
                        {
                            Model = onvifDeviceMap.Model;
                        }

                        // An active preconfigured template replaces the default placeholder; an
                        // active custom one leaves it in the list.
                        if (template.IsPreConfigured)
                        {
                            Templates.Remove(applyDefaultTemplate);
                        }
                    }

                    // Preconfigured templates go first and custom ones last. Example: starting
                    // from [Default], an active preconfigured P gives [P], and an imported custom
                    // C then gives [P, C] with C selected.
                    if (template.IsPreConfigured)
                    {
                        Templates.Insert(0, template);
                    }
                    else
                    {
                        Templates.Add(template);
                    }

                    SelectedTemplate = template;
                }, DispatcherPriority.Normal);
            
            return template;
        }

        private void OnDeviceConnected(object sender, DeviceConnectedEventArgs e)
        {
            // Unsubscribes itself first so each Connect call is handled once; ConnectCamera
            // subscribes again before the next attempt.
            onvifDeviceProxy.DeviceConnected -= OnDeviceConnected;

            if (e.IsSuccess)
            {
                // Removing before adding keeps a single subscription however many times the device
                // reconnects.
                onvifDeviceProxy.ConnectionStateChanged -= OnConnectionStateChanged;
                onvifDeviceProxy.ConnectionStateChanged += OnConnectionStateChanged;
                ConnectionState = ConnectionState.Online;
                logger.Info($"Connected to Onvif device IP:{DeviceIPAddres}, ID:{DeviceId}, Name: {DeviceName}.");
            }
            else
            {
                ConnectionState = ConnectionState.Offline;
                logger.Warn($"Connection to Onvif device IP:{DeviceIPAddres}, ID:{DeviceId}, Name: {DeviceName} if failed. Retrying in 1 minute.");
                cameraConnectTimer.Start();
            }
        }

        private void OnConnectionStateChanged(object sender, DeviceStateChangedEventArgs e)
        {
            logger.Info($"Connection state to Onvif device IP:{DeviceIPAddres}, ID:{DeviceId}, Name: {DeviceName} is changed to {e.Current}.");

            // Only failure results are acted on; any other result is just logged.
            switch (e.Current)
            {
                case ConnectResult.TimedOut:
                case ConnectResult.IncompatibleDevice:
                case ConnectResult.InvalidCredentials:
                case ConnectResult.ConnectionUnavailable:
                    ConnectionState = ConnectionState.Offline;
                    if (!isDisconnectRequested)
                    {
                        // The retry starts only when a working or initialized connection drops. A
                        // move from one failure state to another does not start it again, and the
                        // first failed connect is retried by OnDeviceConnected.
                        if (e.Previous == ConnectResult.Initialized || e.Previous == ConnectResult.Connected)
                        {
                            cameraConnectTimer.Start();
                        }
                    }

                    break;
            }
        }

        private void OnExportEmfFile()
        {
            // The default placeholder has no mapping of its own to export.
            if (selectedTemplate.OnvifDeviceMap.ApplyDefault)
            {
                return;
            }

            var dialog = new SaveFileDialog
            {
                Title = Resources.ExportEMFFile,
                DefaultExt = ".emf",
                Filter = $"{Resources.EMFFile} (*.emf)|*.emf",
                OverwritePrompt = true,
                FileName = selectedTemplate.OnvifDeviceMap.MappingTableName + ".emf"
            };

            var result = dialog.ShowDialog();

            // ShowDialog returns a nullable bool; only an explicit true continues.
            if (result.HasValue && result.Value == true)
            {
                string filename = dialog.FileName;

                if (!string.IsNullOrWhiteSpace(filename))
                {
                    bool errorOccured = false;

                    // The serialization runs on a pool thread while Wait blocks the UI thread
                    // under a busy cursor. Any exception is caught and reported only through the
                    // captured errorOccured flag.
                    using (var waiter = WaitCursor.ShowBusyCursor())
                    {
                        Task.Run(() =>
                        {
                            try
                            {
                                // Pushes pending edits from an open editor into OnvifDeviceMap
                                // before it is serialized.
                                selectedTemplate.MappingTemplateEditor?.UpdateMappingTemplate();

                                OnvifMapping ExportMapping = new OnvifMapping(selectedTemplate.OnvifDeviceMap, useVariables: true);
                                var xmlSerializer = new XmlSerializer(typeof(OnvifMapping));
                                using (var stream = new StreamWriter(filename))
                                {
                                    xmlSerializer.Serialize(stream, ExportMapping);
                                }
                            }
                            catch
                            {
                                errorOccured = true;
                            }
                        }).Wait();
                    }

                    if (errorOccured)
                    {
                        logger.Error("EMF file export to '" + filename + "' failed");
                        MessageBox.Show(string.Format(Resources.MsgEMFExportFailed, filename), Resources.ImportEMFFile, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        logger.Info("EMF file successfully exported to '" + filename + "'");
                        MessageBox.Show(string.Format(Resources.MsgEMFExportSuccess, filename), Resources.ImportEMFFile, MessageBoxButton.OK, MessageBoxImage.Information);
                        // After a successful export only custom templates lose their dirty flag,
                        // which lowers HasDirtyTemplate.
                        if (!selectedTemplate.IsPreConfigured)
                        {
                            selectedTemplate.IsDirty = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing unless the error flag is set; otherwise it clears every template's error
        /// before resetting the flag.
        /// </summary>
        internal void ClearCustomMappingError()
        {
            if (CustomMappingError)
            {
                foreach (var template in Templates)
                {
                    template.ClearMappingError();
                }

                CustomMappingError = false;
            }
        }

        private void OnImportEmfFile()
        {
            var dialog = new OpenFileDialog
            {
                Title = Resources.ImportEMFFile,
                DefaultExt = ".emf",
                Filter = $"{Resources.EMFFile} (*.emf)|*.emf",
                CheckFileExists = true,
                Multiselect = false
            };

            var result = dialog.ShowDialog();

            if (result.HasValue && result.Value == true)
            {
                string filename = dialog.FileName;               

                if (File.Exists(filename))
                {
                    var schemaValidator = new EmfSchemaValidator();

                    bool validStructure = false;

                    // Schema validation runs on a pool thread, and its result comes back through
                    // the captured local after Wait.
                    Task.Run(() => validStructure = schemaValidator.IsSchemaValid(filename)).Wait();

                    if (validStructure)
                    {
                        OnvifMapping onvifMapping = null;

                        var xmlSerializer = new XmlSerializer(typeof(OnvifMapping));
                        using (var stream = new StreamReader(filename))
                        {
                            // The as cast yields null for a different root type, and the import
                            // then ends without a message.
                            onvifMapping = xmlSerializer.Deserialize(stream) as OnvifMapping;
                        }

                        if (onvifMapping != null)
                        {                            
                            // Manufacturer must equal Vendor ignoring case, or be DEFAULT. For
                            // instance, a file whose manufacturer is "default" passes for any
                            // device.
                            if (string.Equals(Vendor, onvifMapping.Device.Manufacturer, StringComparison.OrdinalIgnoreCase) ||
                                string.Equals("DEFAULT", onvifMapping.Device.Manufacturer, StringComparison.OrdinalIgnoreCase))
                            {
                                // Import continues only when the file lists models; with a null
                                // model list nothing further happens.
                                if (onvifMapping.Device.Model != null)
                                {
                                    bool modelMatched = false;

                                    foreach (var m in onvifMapping.Device.Model)
                                    {
                                        if (string.Equals(m.Name, Model, StringComparison.OrdinalIgnoreCase))
                                        {
                                            modelMatched = true;
                                            break;
                                        }
                                    }

                                    // The user is asked only when the file is not
                                    // manufacturer-default and none of its listed models matches;
                                    // answering No ends the import.
                                    if (!onvifMapping.Device.ManufacturerDefault && !modelMatched)
                                    {
                                        if (MessageBox.Show(string.Format(Resources.MsgDifferentDeviceModel, Vendor, onvifMapping.Device.Manufacturer), Resources.ImportEMFFile, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                                        {
                                            return;
                                        }
                                    }

                                    OnvifDeviceEventMap deviceMapping = null;

                                    using (var waiter = WaitCursor.ShowBusyCursor())
                                    {
                                        // GetDeviceMapping reads Vendor, Model and the device
                                        // config on a pool thread while the UI thread waits.
                                        Task.Run(() =>
                                        {
                                            deviceMapping = GetDeviceMapping(onvifMapping);
                                        }).Wait();
                                    }

                                    TemplateImportEventArgs templateImportEventArgs = new TemplateImportEventArgs(onvifMapping, filename, this.Vendor, this.Model);
                                    TemplatedImporting?.Invoke(this, templateImportEventArgs);

                                    // isActiveOnVsg is false, so the import leaves Vendor, Model
                                    // and the default placeholder unchanged and appends the
                                    // template as custom.
                                    if (templateImportEventArgs.Cancel == false)
                                    {
                                        MappingTemplate template = AddMappingTemplate(deviceMapping, isActiveOnVsg: false);

                                        // The success message appears only when the event handlers
                                        // did not report similar devices.
                                        if (templateImportEventArgs.HasSimilarDevices == false)
                                        {
                                            MessageBox.Show(string.Format(Resources.MsgEMFImportSuccess, template.Name, filename), Resources.ImportEMFFile, MessageBoxButton.OK, MessageBoxImage.Information);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                logger.Error($"The manufacturer does not match for the device. Expected: {Vendor}, file '{filename}' has: {onvifMapping.Device.Manufacturer}");
                                MessageBox.Show(string.Format(Resources.MsgInvalidManufacturer, Vendor, onvifMapping.Device.Manufacturer), Resources.ImportEMFFile, MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                    }
                    else
                    {
                        // The validator's warnings and errors go to the log, and the user gets one
                        // summary message.
                        logger.Error($"Schema validation failed for file {filename}. Detail follows:");
                        foreach (var warning in schemaValidator.Warnings)
                        {
                            logger.Warn(warning);
                        }

                        foreach (var error in schemaValidator.Errors)
                        {
                            logger.Error(error);
                        }

                        MessageBox.Show(string.Format(Resources.MsgInvalidEMFFileSchema, filename), Resources.ImportEMFFile, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }

		private void ConnectCamera()
		{
            // Connecting is set first, so the row shows progress until DeviceConnected reports the
            // result.
            ConnectionState = ConnectionState.Connecting;

            if (onvifDeviceProxy == null)
            {
                // The configured profile value is cast directly to the proxy's profile enum.
                onvifDeviceProxy = OnvifDeviceProxy.CreateOnvifDeviceProxy(OnvifDevice.DeviceUrl, (OnvifDeviceProxy.OnvifDeviceProfile)OnvifDevice.DeviceProfile);
            }

            logger.Info($"Connecting to Onvif device IP:{DeviceIPAddres}, ID:{DeviceId}, Name: {DeviceName}.");
            // Removing before adding keeps one handler when a retry calls this again.
            onvifDeviceProxy.DeviceConnected -= OnDeviceConnected;
            onvifDeviceProxy.DeviceConnected += OnDeviceConnected;
            onvifDeviceProxy.Connect();
        }

        private void OnCameraConnectTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped first so the timer fires once per failure; a later failure starts it again.
            cameraConnectTimer.Stop();
            ConnectCamera();
        }

        internal OnvifDeviceEventMap GetDeviceMapping(OnvifMapping onvifMapping)
        {
            // Builds a custom map for this device. Manufacturer and Model come from the device,
            // not the file, and SchemaVersion is fixed at 1.
            var deviceMapping = new OnvifDeviceEventMap
            {
                ApplyDefault = false,
                DeviceId = OnvifDevice.DeviceId,
                FileVersion = onvifMapping.Version,
                SchemaVersion = 1,
                Manufacturer = Vendor,
                Model = Model,
                MappingFileType = MappingFileType.Custom,
                MappingTableName = onvifMapping.MappingTableName
            };

            // Each configured camera, input and relay gets its own entry carrying the file's
            // topics for its device type; cameras take both Video and Audio topics.
            foreach (var camera in OnvifDevice.Cameras)
            {
                OnvifCamera cam = new OnvifCamera() 
                { 
                    CameraId = camera.CameraId,                    
                };

                GetDeviceTopics(onvifMapping.Mapping, cam.Topics, DeviceType.Video);
                GetDeviceTopics(onvifMapping.Mapping, cam.Topics, DeviceType.Audio);

                deviceMapping.Cameras.Add(cam);
            }

            foreach (var input in OnvifDevice.Inputs)
            {
                OnvifInput inputMapping = new OnvifInput()
                {
                    InputId = input.InputId
                };

                GetDeviceTopics(onvifMapping.Mapping, inputMapping.Topics, DeviceType.Input);
                deviceMapping.Inputs.Add(inputMapping);
            }

            foreach (var relay in OnvifDevice.Relays)
            {
                OnvifRelay relayMapping = new OnvifRelay()
                {
                    RelayId = relay.RelayId,
                };

                GetDeviceTopics(onvifMapping.Mapping, relayMapping.Topics, DeviceType.Relay);
                deviceMapping.Relays.Add(relayMapping);
            }

            return deviceMapping;
        }

        /// <summary>
        /// Appends to the list it is given; topics without any Event entries are skipped. Example:
        /// three topics, one with an empty Event, add two entries per call, so a camera called for
        /// Video and Audio gets four.
        /// </summary>
        private void GetDeviceTopics(Models.OnvifTopic[] mapping, IList<RcpProxy.Events.OnvifTopic> topics, DeviceType deviceType)
        {
            foreach (var topic in mapping)
            {                
                if (topic.Event != null && topic.Event.Any())
                {
                    topics.Add(topic.GetCustomOnvifTopic(deviceType));
                }
            }                                    
        }
    }
}
