/*
 * Backs a WPF screen for editing one device's mapping template, which links ONVIF topics to
 * LANLEZO events, while showing live events from both sources. The constructor hooks the RCP
 * manager's event and connection notifications and wraps each collection in a filtered default
 * collection view. EditDevice switches to a device and template pair: it detaches the old ONVIF
 * handler, clears the collections, then rebuilds the filter lists and one mapping row per event
 * and state for each camera, input and relay. SubscribeEvents must run afterwards to attach the
 * ONVIF handler to the new device. Incoming events are queued to the UI thread and trimmed to
 * configured buffer sizes. The dirty flag lives on the mapping rows and is mirrored into the
 * template.
 */
using Ixdalin.Frontend.Framework.Wpf;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.OnvifCameraEventDriverTool.Common;
using Ixdalin.OnvifCameraEventDriverTool.Models;
using Ixdalin.OnvifCameraEventDriverTool.Properties;
using Ixdalin.OnvifProxy;
using Ixdalin.RcpProxy;
using Ixdalin.RcpProxy.Events;
using Ixdalin.RcpProxy.VsgDataStructures;
using log4net;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using OnvifTopic = Ixdalin.OnvifProxy.OnvifTopic;

namespace Ixdalin.OnvifCameraEventDriverTool.ViewModels
{
    public class EditMappingViewModel : BindableBase, IDisposable
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(EditMappingViewModel));

        /// <summary>
        /// Caps on how many live rows each list keeps. They default to 500, and the static
        /// constructor overrides them from app settings.
        /// </summary>
        private static int liveOnvifEventBufferSize = 500;
        private static int liveLanlezoEventBufferSize = 500;

        private readonly IVsgRcpManager rcpManager;
        private bool isDisposed;

        private bool editTabEnabled;
        private DeviceDetailsListItem editingOnvifDevice;
        private MappingTemplate editingTemplate;
        private string templateName;
        private OnvifTopic selectedOnvifFilter;
        private DeviceTypeItem selectedDeviceTypeFilter;
        private LanlezoEventListItem selectedLanlezoFilter;
        private ICollectionView liveLanlezoEventsView;
        private ICollectionView liveOnvifEventsView;
        private ICollectionView lanlezoMappingsView;

        /// <summary>
        /// Raised by the send command. The handler does the actual sending and reports the outcome
        /// through IsSendSuccess on the args.
        /// </summary>
        internal event EventHandler<SendToVsgEventArgs> SendToVsgClicked;

        /// <summary>
        /// Runs once per process. A missing or non-numeric setting fails TryParse, so the default
        /// stays; for example, "abc" leaves the value at 500.
        /// </summary>
        static EditMappingViewModel()
        {
            if (int.TryParse(ConfigurationManager.AppSettings["LiveOnvifEventBufferSize"], out int outp))
            {
                liveOnvifEventBufferSize = outp;
            }

            if (int.TryParse(ConfigurationManager.AppSettings["LiveLanlezoEventBufferSize"], out outp))
            {
                liveLanlezoEventBufferSize = outp;
            }
        }

        /// <summary>
        /// Requires a non-null RCP manager and subscribes to its events here. Dispose removes those
        /// subscriptions, so callers should dispose the instance when the screen goes away.
        /// </summary>
        public EditMappingViewModel(IVsgRcpManager rcpManager)
        {
            ArgumentGuard.VerifyNullObject(rcpManager, nameof(rcpManager));

            this.rcpManager = rcpManager;
            this.rcpManager.LanlezoEventReceived += OnLanlezoEventReceived;
            rcpManager.ConnectionStateChanged += RcpManagerConnectionStateChanged;

            // CanExecute only reflects the RCP connection. Whether the device is online is checked
            // inside OnSendToVsgCommand instead.
            SendToVsgCommand = new DelegateCommand(OnSendToVsgCommand, () => rcpManager.IsConnected);

            OnvifEventFilterList = new ObservableCollection<OnvifTopic>();
            LanlezoEventFilterList = new ObservableCollection<LanlezoEventListItem>();
            DeviceTypeFilterList = new ObservableCollection<DeviceTypeItem>();

            LiveLanlezoEvents = new ObservableCollection<LanlezoEventListItem>();
            liveLanlezoEventsView = CollectionViewSource.GetDefaultView(LiveLanlezoEvents);

            LiveOnvifEvents = new ObservableCollection<OnvifEventListItem>();
            liveOnvifEventsView = CollectionViewSource.GetDefaultView(LiveOnvifEvents);

            LanlezoMappings = new ObservableCollection<LanlezoMappingListItem>();
            lanlezoMappingsView = CollectionViewSource.GetDefaultView(LanlezoMappings);

            // The filters are attached to the default views, so any control bound to these
            // collections sees the filtered rows. Each Selected*Filter setter calls Refresh to
            // re-run them.
            liveLanlezoEventsView.Filter = OnLanlezoIdFilter;
            liveOnvifEventsView.Filter = OnOnvifTopicFilter;
            lanlezoMappingsView.Filter = OnDeviceTypeFilter;

            // The LANLEZO filter list is filled once for the object's lifetime.
            // ClearCollectionsAndFilters leaves it alone, and only Dispose clears it.
            FillLanlezoFilters();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The isDisposed flag makes repeated calls do nothing. The LANLEZO filter list is cleared
        /// here because ClearCollectionsAndFilters keeps it.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (!isDisposed && isDisposing)
            {
                if (editingOnvifDevice != null && editingOnvifDevice.OnvifDeviceProxy != null)
                {
                    editingOnvifDevice.OnvifDeviceProxy.EventMessageReceived -= OnOnvifEventMessageReceived;
                }

                LanlezoEventFilterList.Clear();
                // Also detaches the PropertyChanged handlers from the mapping rows before the rows
                // are dropped.
                ClearCollectionsAndFilters();

                rcpManager.LanlezoEventReceived -= OnLanlezoEventReceived;
                rcpManager.ConnectionStateChanged -= RcpManagerConnectionStateChanged;
                // Also tells the RCP manager to stop its event subscription.
                UnsubscribeEvents();

                isDisposed = true;
            }
        }

        public DelegateCommand SendToVsgCommand { get; }

        public ObservableCollection<DeviceTypeItem> DeviceTypeFilterList { get; private set; }

        public ObservableCollection<LanlezoEventListItem> LanlezoEventFilterList { get; private set; }

        public ObservableCollection<OnvifTopic> OnvifEventFilterList { get; private set; }

        public ObservableCollection<LanlezoMappingListItem> LanlezoMappings { get; private set; }

        public ObservableCollection<LanlezoEventListItem> LiveLanlezoEvents { get; private set; }

        public ObservableCollection<OnvifEventListItem> LiveOnvifEvents { get; private set; }

        /// <summary>
        /// Setting this re-runs OnLanlezoIdFilter over the live LANLEZO events.
        /// </summary>
        public LanlezoEventListItem SelectedLanlezoFilter
        {
            get => selectedLanlezoFilter;
            set
            {
                SetProperty(ref selectedLanlezoFilter, value);
                liveLanlezoEventsView.Refresh();
            }
        }

        /// <summary>
        /// Setting this re-runs OnOnvifTopicFilter over the live ONVIF events.
        /// </summary>
        public OnvifTopic SelectedOnvifFilter
        {
            get => selectedOnvifFilter;
            set
            {
                SetProperty(ref selectedOnvifFilter, value);
                liveOnvifEventsView.Refresh();
            }
        }

        /// <summary>
        /// Setting this re-runs OnDeviceTypeFilter, so only the rows of the chosen camera, input or
        /// relay stay visible.
        /// </summary>
        public DeviceTypeItem SelectedDeviceTypeFilter
        {
            get => selectedDeviceTypeFilter;
            set
            {
                SetProperty(ref selectedDeviceTypeFilter, value);
                lanlezoMappingsView.Refresh();
            }
        }

        public LanlezoMappingListItem SelectedEventMapping { get; set; }

        public bool EditTabEnabled
        {
            get => editTabEnabled;
            set => SetProperty(ref editTabEnabled, value);
        }

        /// <summary>
        /// True if any mapping row is dirty. The setter pushes one value onto every row, and does
        /// nothing while there are no rows.
        /// </summary>
        public bool IsDirty
        {
            get => LanlezoMappings.Any(x => x.IsDirty);
            set
            {
                foreach (var lanlezoMapping in LanlezoMappings)
                {
                    lanlezoMapping.IsDirty = value;
                }
            }
        }

        /// <summary>
        /// Renaming writes the name into the template and marks both the template and every mapping
        /// row dirty. It relies on EditDevice having set editingTemplate first.
        /// </summary>
        public string TemplateName
        {
            get => templateName;
            set
            {
                SetProperty(ref templateName, value);
                editingTemplate.Name = templateName;
                IsDirty = editingTemplate.IsDirty = true;
            }
        }

        /// <summary>
        /// Switches the screen to a device and template. If called again with the same pair, it
        /// returns early so that unsaved rows and the live lists survive. This does not attach the
        /// ONVIF handler to the new device; SubscribeEvents does that.
        /// </summary>
        public void EditDevice(DeviceDetailsListItem editingDevice, MappingTemplate template)
        {
            if (editingDevice == editingOnvifDevice && template == editingTemplate)
            {
                logger.Debug("Already updating this template, skipping UI refresh. Template: '" + template.Name +
                    "' for device IP: " + editingOnvifDevice.DeviceIPAddres + ", Name:" + editingOnvifDevice.DeviceName);
                return;
            }

            // The handler is detached from the outgoing device's proxy before editingOnvifDevice
            // is replaced. Afterwards that proxy could no longer be reached for unsubscribing.
            if (editingOnvifDevice != null && editingOnvifDevice.OnvifDeviceProxy != null)
            {
                editingOnvifDevice.OnvifDeviceProxy.EventMessageReceived -= OnOnvifEventMessageReceived;
            }

            ClearCollectionsAndFilters();

            // The backing field is written directly, because the TemplateName setter would mark
            // the freshly loaded template dirty.
            templateName = template.Name;
            editingOnvifDevice = editingDevice;
            editingTemplate = template;

            // Needs editingOnvifDevice and editingTemplate set just above, because the mapping
            // rows are built from them.
            InitializeFilters();
            RefreshCollectionViews();

            EditTabEnabled = true;
            // Copies the template's saved dirty state onto all newly built rows.
            IsDirty = editingTemplate.IsDirty;
            // The property is raised by hand because the backing field was written without its
            // setter.
            RaisePropertyChanged(nameof(TemplateName));

            logger.Info("Starting editing of event mapping template '" + template.Name +
                "' for device IP: " + editingOnvifDevice.DeviceIPAddres +
                ", Name:" + editingOnvifDevice.DeviceName);
        }

        /// <summary>
        /// Starts the RCP event subscription and attaches the ONVIF handler to the device currently
        /// being edited. Call it after EditDevice so the handler lands on the new device.
        /// </summary>
        internal void SubscribeEvents()
        {
            rcpManager.SubscribeEvents();

            if (editingOnvifDevice != null && editingOnvifDevice.OnvifDeviceProxy != null)
            {
                logger.Info("Subscribing to Onvif Event for device IP: " + editingOnvifDevice.DeviceIPAddres +
                     ", Name: " + editingOnvifDevice.DeviceName);
                editingOnvifDevice.OnvifDeviceProxy.EventMessageReceived += OnOnvifEventMessageReceived;
            }
        }

        /// <summary>
        /// Mirror of SubscribeEvents. It is also called from Dispose.
        /// </summary>
        internal void UnsubscribeEvents()
        {
            rcpManager.UnsubscribeEvents();

            if (editingOnvifDevice != null && editingOnvifDevice.OnvifDeviceProxy != null)
            {
                logger.Info("Unsubscribing to Onvif Event for device IP: " + editingOnvifDevice.DeviceIPAddres +
                           ", Name: " + editingOnvifDevice.DeviceName);
                editingOnvifDevice.OnvifDeviceProxy.EventMessageReceived -= OnOnvifEventMessageReceived;
            }
        }

        /// <summary>
        /// Re-reads the template's flag into the rows. It does nothing before the first EditDevice,
        /// while no template is set.
        /// </summary>
        internal void UpdateDirtyFlag()
        {
            if (editingTemplate != null)
            {
                IsDirty = editingTemplate.IsDirty;
            }
        }

        private void InitializeFilters()
        {
            FillOnvifFilters();
            // The LANLEZO filter list survives device switches, so "All" is selected again here to
            // reset the previous device's choice.
            SelectedLanlezoFilter = LanlezoEventFilterList.First();
            FillDeviceTypeFiltersAndLanlezoEvents();
        }

        /// <summary>
        /// Forces all three views to re-evaluate their filters against the rebuilt collections.
        /// </summary>
        private void RefreshCollectionViews()
        {
            liveLanlezoEventsView.Refresh();
            liveOnvifEventsView.Refresh();
            lanlezoMappingsView.Refresh();
        }

        /// <summary>
        /// Empties everything tied to the current device. The LANLEZO filter list is independent of
        /// the device, so it is kept.
        /// </summary>
        private void ClearCollectionsAndFilters()
        {
            // Handlers are removed before Clear, while the rows can still be reached. Otherwise
            // the dropped rows would keep writing the dirty flag into the template.
            foreach (var lanlezoMapping in LanlezoMappings)
            {
                lanlezoMapping.PropertyChanged -= OnLanlezoMappingItemPropertyChanged;
            }

            LiveLanlezoEvents.Clear();
            LiveOnvifEvents.Clear();
            LanlezoMappings.Clear();
            DeviceTypeFilterList.Clear();
            OnvifEventFilterList.Clear();
        }

        /// <summary>
        /// Receives batches of RCP events and ignores them until a device is being edited. For
        /// example, a Relay event with line ID 2 counts only if the device has a relay whose
        /// RelayId is 2.
        /// </summary>
        private void OnLanlezoEventReceived(object sender, System.Collections.Generic.IEnumerable<RcpEventArgs> rcpEventArgs)
        {
            if (editingOnvifDevice == null)
            {
                return;
            }

            var matchingEvents = new System.Collections.Generic.List<RcpEventArgs>();
            foreach (RcpEventArgs lanlezoEvent in rcpEventArgs)
            {
                switch (lanlezoEvent.DeviceType)
                {
                    case DeviceType.Video:
                    // Virtual input events carry the camera ID as their line ID, matching the
                    // VirtualInput rows added under each camera in
                    // FillDeviceTypeFiltersAndLanlezoEvents.
                    case DeviceType.Audio:
                        if (editingOnvifDevice.OnvifDevice.Cameras.Any(c => c.CameraId == lanlezoEvent.LineId))
                        {
                            matchingEvents.Add(lanlezoEvent);
                        }
                        break;
                    case DeviceType.Relay:
                        if (editingOnvifDevice.OnvifDevice.Relays.Any(r => r.RelayId == lanlezoEvent.LineId))
                        {
                            matchingEvents.Add(lanlezoEvent);
                        }
                        break;
                    case DeviceType.Input:
                        if (editingOnvifDevice.OnvifDevice.Inputs.Any(i => i.InputId == lanlezoEvent.LineId))
                        {
                            matchingEvents.Add(lanlezoEvent);
                        }
                        break;
                    // Other device types never count as matching.
                    default:
                        break;
                }
            }

            // UI work is queued only when at least one event in the batch matches this device.
            if (matchingEvents.Any())
            {
                HelperMethods.RunOnUIThreadAsync(() =>
                {
                    foreach (var lanlezoEventArg in rcpEventArgs)
                    {
                        // Each RcpEventArgs can hold several events, so each one becomes its own
                        // row sharing the parent's time, line ID and device type.
                        foreach (RcpEvent lanlezoEvent in lanlezoEventArg.Events)
                        {
                            var lanlezoEventItem = new LanlezoEventListItem
                            {
                                EventTime = lanlezoEventArg.DateTime,
                                LineId = lanlezoEventArg.LineId,
                                DeviceType = lanlezoEventArg.DeviceType,
                                EventId = lanlezoEvent.Id,
                                EventName = lanlezoEvent.Id.GetEnumDescription(),
                                State = lanlezoEvent.State
                            };
                            lanlezoEventItem.Tooltip = GetTooltip(lanlezoEvent, lanlezoEventItem.EventName);
                            LiveLanlezoEvents.Add(lanlezoEventItem);
                            logger.Debug("Event Received: " + lanlezoEventItem.ToString());
                        }
                    }

                    // New rows are appended, so the front holds the oldest. For example, with a
                    // cap of 500 and 503 rows, removeCount is 3 and the three oldest rows are
                    // removed.
                    if (LiveLanlezoEvents.Count > liveLanlezoEventBufferSize)
                    {
                        int removeCount = LiveLanlezoEvents.Count - liveLanlezoEventBufferSize;
                        LiveLanlezoEvents.RemoveFromFront(removeCount);
                        logger.Debug($"Max capacity ({liveLanlezoEventBufferSize}) of LANLEZO event reached, removed " +
                            $"{removeCount} old LANLEZO event(s) from list.");
                    }
                });
            }
        }

        /// <summary>
        /// Builds the tooltip: the event name, then, if the event carries data, a blank line, a
        /// header and one "key : value" line per data pair.
        /// </summary>
        private string GetTooltip(RcpEvent rcpEvent, string eventName)
        {
            var sb = new StringBuilder();
            sb.AppendLine(eventName);
            if (rcpEvent.Data.Any())
            {
                sb.AppendLine();
                sb.AppendLine(Resources.EventData + ":");
                foreach (var data in rcpEvent.Data)
                {
                    sb.AppendLine(data.Item1 + " : " + data.Item2);
                }
            }

            // AppendLine leaves a trailing newline, which is trimmed off. An event with no data
            // therefore gives just its name, such as "Motion".
            return sb.ToString().TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Refreshes the send button's enabled state on the UI thread whenever the RCP connection
        /// changes.
        /// </summary>
        private void RcpManagerConnectionStateChanged(object sender, ConnectionStateChangeArgs e)
        {
            HelperMethods.RunOnUIThreadAsync(() =>
            {
                SendToVsgCommand.RaiseCanExecuteChanged();
            });
        }

        /// <summary>
        /// Every message in the batch becomes a row with no device filtering, because the handler
        /// is attached only to the edited device's proxy. The rows are trimmed the same way as the
        /// LANLEZO list.
        /// </summary>
        private void OnOnvifEventMessageReceived(object sender, OnvifEventMessageArgs e)
        {
            HelperMethods.RunOnUIThreadAsync(() =>
            {
                foreach (OnvifEventMessage onvifEvent in e.OnvifEventMessages)
                {
                    var onvifEventItem = new OnvifEventListItem(onvifEvent);
                    LiveOnvifEvents.Add(onvifEventItem);
                    logger.Debug("Event Received: " + onvifEventItem.ToString());
                }

                if (LiveOnvifEvents.Count > liveOnvifEventBufferSize)
                {
                    int removeCount = LiveOnvifEvents.Count - liveOnvifEventBufferSize;
                    LiveOnvifEvents.RemoveFromFront(removeCount);
                    logger.Debug($"Max capacity ({liveOnvifEventBufferSize}) of Onvif event reached, removed " +
                        $"{removeCount} old Onvif event(s) from list.");
                }
            });
        }

        /// <summary>
        /// Shows every event while no filter is chosen or when the "All" entry is chosen. The "All"
        /// entry is recognised by its name containing the FilterAll resource text.
        /// </summary>
        private bool OnLanlezoIdFilter(object filter)
        {
            if (SelectedLanlezoFilter == null)
            {
                return true;
            }

            if (SelectedLanlezoFilter.EventName.Contains(Resources.FilterAll))
            {
                return true;
            }

            // The view holds only LanlezoEventListItem objects, so the cast never yields null here.
            return (filter as LanlezoEventListItem).EventId == SelectedLanlezoFilter.EventId;
        }

        private bool OnOnvifTopicFilter(object filter)
        {
            if (SelectedOnvifFilter == null)
            {
                return true;
            }

            // The "All" entry is built in FillOnvifFilters with only a display name, so it is
            // recognised by that name.
            if (SelectedOnvifFilter.TopicDisplayName.Equals(Resources.FilterAll))
            {
                return true;
            }

            // An event's topic must equal the filter's TopicName, ignoring case.
            return (filter as OnvifEventListItem).Topic.Equals(SelectedOnvifFilter.TopicName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// There is no "All" option for mappings. With no selection, the lifted Guid comparison
        /// against null is false, so no rows show.
        /// </summary>
        private bool OnDeviceTypeFilter(object filter)
        {
            return (filter as LanlezoMappingListItem).DeviceFilterId == SelectedDeviceTypeFilter?.DeviceFilterId;
        }

        /// <summary>
        /// Builds the LANLEZO filter list once: "All" first, then one entry per event ID that
        /// GetLanlezoEventIds returns for DeviceType.Unknown. Selecting "All" also refreshes the
        /// view.
        /// </summary>
        private void FillLanlezoFilters()
        {
            var all = new LanlezoEventListItem
            {
                EventName = Resources.FilterAll
            };

            LanlezoEventFilterList.Add(all);
            foreach (LanlezoEventId lanlezoEventId in DeviceType.Unknown.GetLanlezoEventIds())
            {
                LanlezoEventFilterList.Add(new LanlezoEventListItem()
                {
                    EventId = lanlezoEventId,
                    EventName = lanlezoEventId.GetEnumDescription()
                });
            }

            SelectedLanlezoFilter = LanlezoEventFilterList.First();
        }

        /// <summary>
        /// "All" is added and selected before the topics, so it is always first. With no proxy, the
        /// list holds only "All".
        /// </summary>
        private void FillOnvifFilters()
        {
            OnvifEventFilterList.Add(new OnvifTopic { TopicDisplayName = Resources.FilterAll });
            SelectedOnvifFilter = OnvifEventFilterList.First();
            if (editingOnvifDevice.OnvifDeviceProxy != null)
            {
                foreach (var topic in editingOnvifDevice.OnvifDeviceProxy.Topics)
                {
                    OnvifEventFilterList.Add(topic);
                }
            }
        }

        /// <summary>
        /// Creates one filter entry per camera, input and relay, each ordered by ID, and the
        /// mapping rows for each. Each entry gets a fresh Guid that ties its rows to it, so the IDs
        /// only hold within one EditDevice pass.
        /// </summary>
        private void FillDeviceTypeFiltersAndLanlezoEvents()
        {
            // The topics are copied once, and this same list is handed to every mapping row. A
            // device without a proxy gets an empty list.
            var onvifTopics = editingOnvifDevice.OnvifDeviceProxy != null
                ? new System.Collections.Generic.List<OnvifTopic>(editingOnvifDevice.OnvifDeviceProxy.Topics)
                : new System.Collections.Generic.List<OnvifTopic>();
            foreach (VcsStreamingGatewayCameraConfig camera in editingOnvifDevice.OnvifDevice.Cameras.OrderBy(c => c.CameraId))
            {
                // A camera with an empty name is shown as, for example, "Camera 3" for camera ID
                // 3.
                var cameraItem = new DeviceTypeItem
                {
                    DeviceType = DeviceType.Video,
                    DeviceTypeName = string.IsNullOrEmpty(camera.CameraName) ? string.Format("Camera {0}", camera.CameraId) : camera.CameraName,
                    DeviceFilterId = Guid.NewGuid()
                };

                DeviceTypeFilterList.Add(cameraItem);
                AddLanlezoEvents(camera.CameraId, cameraItem.DeviceType, cameraItem.DeviceFilterId, onvifTopics);
                // Audio rows use the camera's filter ID, so choosing a camera shows both its video
                // and its audio mappings.
                AddLanlezoEvents(camera.CameraId, DeviceType.Audio, cameraItem.DeviceFilterId, onvifTopics);
            }

            foreach (VcsStreamingGatewayInputConfig input in editingOnvifDevice.OnvifDevice.Inputs.OrderBy(i => i.InputId))
            {
                var inputItem = new DeviceTypeItem
                {
                    DeviceType = DeviceType.Input,
                    DeviceTypeName = string.Format("{0} {1}", DeviceType.Input.GetEnumDescription(), input.InputId),
                    DeviceFilterId = Guid.NewGuid()
                };

                DeviceTypeFilterList.Add(inputItem);
                AddLanlezoEvents(input.InputId, inputItem.DeviceType, inputItem.DeviceFilterId, onvifTopics);
            }

            foreach (VcsStreamingGatewayRelayConfig relay in editingOnvifDevice.OnvifDevice.Relays.OrderBy(r => r.RelayId))
            {
                var relayItem = new DeviceTypeItem
                {
                    DeviceType = DeviceType.Relay,
                    DeviceTypeName = string.Format("{0} {1}", DeviceType.Relay.GetEnumDescription(), relay.RelayId),
                    DeviceFilterId = Guid.NewGuid()
                };

                DeviceTypeFilterList.Add(relayItem);
                AddLanlezoEvents(relay.RelayId, relayItem.DeviceType, relayItem.DeviceFilterId, onvifTopics);
            }

            // Rows are hooked only after they are all built, and ClearCollectionsAndFilters
            // unhooks them on the next switch.
            foreach (LanlezoMappingListItem lanlezoMapping in LanlezoMappings)
            {
                lanlezoMapping.PropertyChanged += OnLanlezoMappingItemPropertyChanged;
            }

            // First throws InvalidOperationException if the device has no cameras, inputs or
            // relays, because the list is then empty.
            SelectedDeviceTypeFilter = DeviceTypeFilterList.First();
        }

        /// <summary>
        /// Adds mapping rows for one device. Each event ID gets an On row, and State-type events
        /// get a second row for Off. For example, two event IDs where one is State-type give three
        /// rows. Each row wraps the template editor's entry for that device ID, event and state.
        /// </summary>
        private void AddLanlezoEvents(ushort deviceId, DeviceType deviceType, Guid filterId, System.Collections.Generic.IEnumerable<OnvifTopic> onvifTopics)
        {
            foreach (LanlezoEventId lanlezoEventId in deviceType.GetLanlezoEventIds())
            {
                EventType eventType = lanlezoEventId.GetEventType();
                LanlezoEventEditorItem editor = editingTemplate.MappingTemplateEditor.GetLanlezoEventEditor(deviceId, lanlezoEventId, EventState.On);
                LanlezoMappings.Add(new LanlezoMappingListItem(editor, onvifTopics, eventType) { DeviceFilterId = filterId });

                if (eventType == EventType.State)
                {
                    editor = editingTemplate.MappingTemplateEditor.GetLanlezoEventEditor(deviceId, lanlezoEventId, EventState.Off);
                    LanlezoMappings.Add(new LanlezoMappingListItem(editor, onvifTopics, eventType) { DeviceFilterId = filterId });
                }
            }
        }

        /// <summary>
        /// Changing only a row's selection does not touch the template. Any other change recomputes
        /// the template's flag from all rows, which can set it to false as well as true.
        /// </summary>
        private void OnLanlezoMappingItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsSelected")
            {
                editingTemplate.IsDirty = IsDirty;
            }
        }

        /// <summary>
        /// Does nothing unless the device is online and a handler is attached to SendToVsgClicked.
        /// </summary>
        private void OnSendToVsgCommand()
        {
            if (editingOnvifDevice.IsDeviceOnline && SendToVsgClicked != null)
            {
                // A template already active on the VSG is not sent again; the user only sees an
                // information box.
                if (editingTemplate.IsActiveOnVsg)
                {
                    MessageBox.Show(
                            string.Format(Resources.SendToVSGAlreadyActive, TemplateName),
                            Resources.SendToVsg,
                            MessageBoxButton.OK,
                            MessageBoxImage.Information);

                    return;
                }

                // The editor's changes are written into the template first, so the handler sends
                // the current edits. This step is skipped when there is no editor.
                editingTemplate.MappingTemplateEditor?.UpdateMappingTemplate();
                var args = new SendToVsgEventArgs(editingOnvifDevice, editingTemplate);
                SendToVsgClicked(this, args);
                // The handler runs synchronously, so IsSendSuccess is final here. On success,
                // whatever dirty state the template now has is pushed back onto the rows.
                if (args.IsSendSuccess)
                {
                    UpdateDirtyFlag();
                }
            }
        }

        /// <summary>
        /// Carries the device and template to the SendToVsgClicked handler.
        /// </summary>
        internal class SendToVsgEventArgs : EventArgs
        {
            internal SendToVsgEventArgs(DeviceDetailsListItem device, MappingTemplate template)
            {
                EditingOnvifDevice = device;
                EditingTemplate = template;
            }

            public DeviceDetailsListItem EditingOnvifDevice { get; }

            public MappingTemplate EditingTemplate { get; }

            /// <summary>
            /// Set by the handler. It stays false unless the handler reports success.
            /// </summary>
            public bool IsSendSuccess { get; set; }
        }
    }
}
