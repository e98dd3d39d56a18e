/*
 * Wraps the base socket so that each base event listed in the constructor is caught by a private
 * handler, tagged with a kind and queued, instead of reaching outside subscribers directly. A
 * background dispatcher thread, started by Open and stopped by Close, takes the queue in blocks
 * and re-raises each item through the matching "Ex" event, inside a throttling scope when a
 * throttling object was supplied. A generation counter ties each dispatcher thread to one Open:
 * raising the counter makes the old thread stop mid-block and leave its loop. The queue lock is
 * also the monitor the dispatcher waits on and that producers and Clear pulse, and Open and Close
 * are serialized by a second lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// "Extended" RTSocket, i.e. an <see cref="RTSocket"/> that also provides an event distributor/dispatcher 
    /// (a.k.a. "eventer") mechanism to avoid deadlocks. 
    /// </summary>
    public class RTSocketEx : RTSocket
    {
        /// <summary>
        /// Tags each queued item with the base event it came from, so RaiseEvent can pick the
        /// matching Ex event and cast the stored arguments back to their type. Each of the 51
        /// values has a case in RaiseEvent, and the switch has no default, so a value added here
        /// without a case would be dequeued and silently dropped. The numeric values are not used
        /// by any shown code, so the order of members does not matter.
        /// </summary>
        private enum EventType : byte
        {
            EventMessageTwoSiid,
            EventMessageOneSiid,
            EventMessageNoSiid,
            ArmingStateChange,
            AreaEvent,
            InternalProgram,
            UserEvent,
            CommEvent,
            PointStatus,
            PanelStatus,
            BusyStatus,
            OutputStatus,
            AreaStatus,
            DeviceStatus,
            DeactivateStatus,
            DeviceBDBInformation,
            ArmingDeviceStatus,
            BlockStatus,
            UserDatabaseSizeThresholdValue,
            BypassStatus,
            SystemTime,
            AuthenticationResponse,
            PublicKeyResponse,
            PassphraseResponse,
            SerialNumber,
            FirmwareNumber,
            MapPanelType,
            CallbackNow,
            ConfigPath,
            FileUpdateResponse,
            ConfigUpdateComplete,
            SoftwareUpdateComplete,
            MD5Sum,
            DatabaseConnection,
            LSNDiagnosticData,
            LSNDiagnosticStatus,
            NetworkConfiguration,
            HeartbeatResponse,
            SetHeartbeatPeriodResponse,
            SystemUserPasscode,
            SetSystemUserPasscodeResponse,
            SystemUserState,
            SetSystemUserStateResponse,
            FileTransferResponse,
            RebootResponse,
            FileReadResponse,
            DebugDiagnosticsResponse,
            ConfigStatusUpdateFailed,
            TestAlarmRequestStatus,
            SimPinStatus,
            RsaKeySize,
        }
        
        /// <summary>
        /// Pair of kind and argument object, created by the On...Received handlers and consumed
        /// once by the dispatcher thread. Arguments are kept as object so that a single queue can
        /// hold every kind; RaiseEvent casts them back by kind, so the kind chosen in a handler
        /// must match the argument type that RaiseEvent's case expects.
        /// </summary>
        private class EventItem
        {
            private readonly EventType _eventType;
            private readonly object _eventArgs;

            internal EventItem(EventType eventType, object eventArgs)
            {
                _eventType = eventType;
                _eventArgs = eventArgs;
            }

            internal EventType EventType
            {
                get { return _eventType; }
            }

            internal object EventArgs
            {
                get { return _eventArgs; }
            }

            /// <summary>
            /// Yields the kind name, which the debug log lines in EnqueueEvent and RaiseEvent print
            /// for each item.
            /// </summary>
            public override string ToString()
            {
                return this.EventType.ToString();
            }
        }

        /// <summary>
        /// Prefix for every log message of this instance and part of the dispatcher thread's name.
        /// </summary>
        private readonly string _mapName;
        /// <summary>
        /// May be null; ThreadProc then uses a fixed block size of 20 and raises events without a
        /// throttling scope.
        /// </summary>
        private readonly IEventThrottling _eventThrottling;
        /// <summary>
        /// Guards _queue and is also the monitor that DequeueEvents waits on and that EnqueueEvent
        /// and Clear pulse; lock, Wait and Pulse must all use this same object, or a wake-up is
        /// lost and the dispatcher sleeps until its timeout.
        /// </summary>
        private readonly object _syncQueue = new object();
        /// <summary>
        /// First in, first out across all kinds, so Ex subscribers see events in the order the
        /// handlers enqueued them, regardless of kind.
        /// </summary>
        private readonly Queue<EventItem> _queue = new Queue<EventItem>();
        /// <summary>
        /// Serializes Open and Close so a thread start and a shutdown cannot interleave; _thread
        /// and the non-atomic increments of _taskId are only changed while this is held.
        /// </summary>
        private readonly object _syncOpenClose = new object();

        /// <summary>
        /// The current dispatcher thread, or null when none runs; Clear joins it, unless called on
        /// it, and resets it to null.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// Generation counter read by the dispatcher thread without a lock; volatile so that
        /// increments made by Open or Close on another thread are seen by its loop check. A
        /// dispatcher keeps running only while its own id equals this value.
        /// </summary>
        private volatile int _taskId;

        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="mapName">Name of the MAP (used for logging)</param>
        /// <param name="eventThrottling">An <see cref="IEventThrottling"/> implementation to
        /// throttle incoming event processing</param>
        public RTSocketEx(string mapName, IEventThrottling eventThrottling)
        {
            _mapName = mapName;
            _eventThrottling = eventThrottling;

            // Each handler subscribed here only enqueues. The subscriptions last for the object's
            // lifetime and are not removed by Close, so any event raised while no dispatcher runs
            // stays queued until the next Open or Close calls Clear, which discards it.
            EventMessageTwoSiidReceived += OnEventMessageTwoSiidReceived;
            EventMessageOneSiidReceived += OnEventMessageOneSiidReceived;
            EventMessageNoSiidReceived += OnEventMessageNoSiidReceived;
            ArmingStateChangeReceived += OnArmingStateChangeReceived;
            AreaEventReceived += OnAreaEventReceived;
            InternalProgramReceived += OnInternalProgramReceived;
            UserEventReceived += OnUserEventReceived;
            CommEventReceived += OnCommEventReceived;
            PointStatusReceived += OnPointStatusReceived;
            PanelStatusReceived += OnPanelStatusReceived;
            BusyStatusReceived += OnBusyStatusReceived;
            OutputStatusReceived += OnOutputStatusReceived;
            AreaStatusReceived += OnAreaStatusReceived;
            DeviceStatusReceived += OnDeviceStatusReceived;
            DeactivateStatusReceived += OnDeactivateStatusReceived;
            DeviceBDBInformationReceived += OnDeviceBDBInformationReceived;
            ArmingDeviceStatusReceived += OnArmingDeviceStatusReceived;
            BlockStatusReceived += OnBlockStatusReceived;
            UserDatabaseSizeThresholdValueReceived += OnUserDatabaseSizeThresholdValueReceived;
            BypassStatusReceived += OnBypassStatusReceived;
            SystemTimeReceived += OnSystemTimeReceived;
            AuthenticationResponseReceived += OnAuthenticationResponseReceived;
            PublicKeyResponseReceived += OnPublicKeyResponseReceived;
            PassphraseResponseReceived += OnPassphraseResponseReceived;
            SerialNumberReceived += OnSerialNumberReceived;
            FirmwareNumberReceived += OnFirmwareNumberReceived;
            MapPanelTypeReceived += OnMapPanelTypeReceived;
            CallbackNowReceived += OnCallbackNowReceived;
            ConfigPathReceived += OnConfigPathReceived;
            FileUpdateResponseReceived += OnFileUpdateResponseReceived;
            ConfigUpdateCompleteReceived += OnConfigUpdateCompleteReceived;
            SoftwareUpdateCompleteReceived += OnSoftwareUpdateCompleteReceived;
            MD5SumReceived += OnMD5SumReceived;
            DatabaseConnectionReceived += OnDatabaseConnectionReceived;
            LSNDiagnosticDataReceived += OnLSNDiagnosticDataReceived;
            LSNDiagnosticStatusReceived += OnLSNDiagnosticStatusReceived;
            NetworkConfigurationReceived += OnNetworkConfigurationReceived;
            HeartbeatResponseReceived += OnHeartbeatResponseReceived;
            SetHeartbeatPeriodResponseReceived += OnSetHeartbeatPeriodResponseReceived;
            SystemUserPasscodeReceived += OnSystemUserPasscodeReceived;
            SetSystemUserPasscodeResponseReceived += OnSetSystemUserPasscodeResponseReceived;
            SystemUserStateReceived += OnSystemUserStateReceived;
            SetSystemUserStateResponseReceived += OnSetSystemUserStateResponseReceived;
            FileTransferResponseReceived += OnFileTransferResponseReceived;
            RebootResponseReceived += OnRebootResponseReceived;
            FileReadResponseReceived += OnFileReadResponseReceived;
            DebugDiagnosticsResponseReceived += OnDebugDiagnosticsResponseReceived;
            ConfigStatusUpdateFailedReceived += OnConfigStatusUpdateFailedReceived;
            TestAlarmRequestStatusReceived += OnTestAlarmRequestStatusReceived;
            SimPinStatusReceived += OnSimPinStatusReceived;
            // The base event is spelled RSAkeySizeReceived, while the handler and enum member use
            // RsaKeySize; the Ex event keeps the base spelling, RSAkeySizeReceivedEx.
            RSAkeySizeReceived += OnRsaKeySizeReceived;
        }

        #region Additional events
        /// <summary>
        /// Each Ex event uses the same delegate type as the base event it mirrors and is raised
        /// only from RaiseEvent on the dispatcher thread, with this instance as sender, never on
        /// the thread that hands packets to RTSocket_DataReceived.
        /// </summary>
        public event EventMessageTwoSiidReceivedHandler EventMessageTwoSiidReceivedEx;
        public event EventMessageOneSiidReceivedHandler EventMessageOneSiidReceivedEx;
        public event EventMessageNoSiidReceivedHandler EventMessageNoSiidReceivedEx;
        public event ArmingStateChangeReceivedHandler ArmingStateChangeReceivedEx;
        public event AreaEventReceivedHandler AreaEventReceivedEx;
        public event InternalProgramReceivedHandler InternalProgramReceivedEx;
        public event UserEventReceivedHandler UserEventReceivedEx;
        public event CommEventReceivedHandler CommEventReceivedEx;
        public event PointStatusReceivedHandler PointStatusReceivedEx;
        public event PanelStatusReceivedHandler PanelStatusReceivedEx;
        public event BusyStatusReceivedHandler BusyStatusReceivedEx;
        public event OutputStatusReceivedHandler OutputStatusReceivedEx;
        public event AreaStatusReceivedHandler AreaStatusReceivedEx;
        public event DeviceStatusReceivedHandler DeviceStatusReceivedEx;
        public event DeactivateStatusReceivedHandler DeactivateStatusReceivedEx;
        public event DeviceBDBInformationReceivedHandler DeviceBDBInformationReceivedEx;
        public event ArmingDeviceStatusReceivedHandler ArmingDeviceStatusReceivedEx;
        public event BlockStatusReceivedHandler BlockStatusReceivedEx;
        public event UserDatabaseSizeThresholdValueReceivedHandler UserDatabaseSizeThresholdValueReceivedEx;
        public event BypassStatusReceivedHandler BypassStatusReceivedEx;
        public event SystemTimeReceivedHandler SystemTimeReceivedEx;
        public event AuthenticationResponseReceivedHandler AuthenticationResponseReceivedEx;
        public event PublicKeyResponseReceivedHandler PublicKeyResponseReceivedEx;
        public event PassphraseResponseReceivedHandler PassphraseResponseReceivedEx;
        public event SerialNumberReceivedHandler SerialNumberReceivedEx;
        public event FirmwareNumberReceivedHandler FirmwareNumberReceivedEx;
        public event MapPanelTypeReceivedHandler MapPanelTypeReceivedEx;
        public event CallbackNowReceivedHandler CallbackNowReceivedEx;
        public event ConfigPathReceivedHandler ConfigPathReceivedEx;
        public event FileUpdateResponseReceivedHandler FileUpdateResponseReceivedEx;
        public event ConfigUpdateCompleteReceivedHandler ConfigUpdateCompleteReceivedEx;
        public event SoftwareUpdateCompleteReceivedHandler SoftwareUpdateCompleteReceivedEx;
        public event MD5SumReceivedHandler MD5SumReceivedEx;
        public event DatabaseConnectionReceivedHandler DatabaseConnectionReceivedEx;
        public event LSNDiagnosticDataReceivedHandler LSNDiagnosticDataReceivedEx;
        public event LSNDiagnosticStatusReceivedHandler LSNDiagnosticStatusReceivedEx;
        public event NetworkConfigurationReceivedHandler NetworkConfigurationReceivedEx;
        public event HeartbeatResponseReceivedHandler HeartbeatResponseReceivedEx;
        public event SetHeartbeatPeriodResponseReceivedHandler SetHeartbeatPeriodResponseReceivedEx;
        public event SystemUserPasscodeReceivedHandler SystemUserPasscodeReceivedEx;
        public event SetSystemUserPasscodeResponseReceivedHandler SetSystemUserPasscodeResponseReceivedEx;
        public event SystemUserStateReceivedHandler SystemUserStateReceivedEx;
        public event SetSystemUserStateResponseReceivedHandler SetSystemUserStateResponseReceivedEx;
        public event FileTransferResponseReceivedHandler FileTransferResponseReceivedEx;
        public event RebootResponseReceivedHandler RebootResponseReceivedEx;
        public event FileReadResponseReceivedHandler FileReadResponseReceivedEx;
        public event DebugDiagnosticsResponseReceivedHandler DebugDiagnosticsResponseReceivedEx;
        public event ConfigStatusUpdateFailedReceivedHandler ConfigStatusUpdateFailedReceivedEx;
        public event TestAlarmRequestStatusReceivedHandler TestAlarmRequestStatusReceivedEx;
        public event SimPinStatusReceivedHandler SimPinStatusReceivedEx;
        public event RSAkeySizeReceivedHandler RSAkeySizeReceivedEx;
        #endregion

        #region Overrides

        /// <summary>
        /// Runs on whichever thread delivers incoming packets, and hands the packet to the base
        /// ProcessResponse on that same thread. Any base event raised from there reaches the
        /// handlers below, which only enqueue, so this thread never runs Ex subscriber code.
        /// </summary>
        protected override void RTSocket_DataReceived(Object sender, PacketReceivedEventArgs e)
        {
            // The check keeps the string concatenation from being built when debug logging is off;
            // the same pattern is used throughout.
            if (m_Logger.IsDebugEnabled)
            {
                m_Logger.Debug(_mapName + ": RTSocket_DataReceived");
            }
            var ti = new ThreadInfo {e = e};
            ProcessResponse(ti);
        }

        internal override void Open(string hostName, int port)
        {
            lock (_syncOpenClose)
            {
                if (m_Logger.IsDebugEnabled)
                {
                    m_Logger.Debug(_mapName + ": Open Socket");
                }
                // Stops and joins any dispatcher left from an earlier Open and discards its queued
                // events before reconnecting, so a reopen never has two threads taking from the
                // same queue and never replays events from the previous connection.
                Clear();
                base.Open(hostName, port);
                // Clear has already raised _taskId once and this raises it again; the new thread
                // gets the result as its id. Example: from 0, Clear makes it 1 and this makes it
                // 2, so the thread runs while _taskId is 2; the next Close's Clear makes it 3 and
                // that thread's loop ends.
                int taskId = ++_taskId;
                // The thread is only created after base.Open returns, so events the base socket
                // raises in between wait in the queue and are raised first once the thread runs.
                // If base.Open throws, no thread is started and _thread stays null from Clear.
                _thread = new Thread(ThreadProc);
                _thread.Name = _mapName + ": Event Processing Thread " + taskId;
                // Background, so a dispatcher that is still running does not keep the process
                // alive on exit.
                _thread.IsBackground = true;
                // The id is passed as start state instead of being read from the field inside the
                // thread, so the thread compares against the generation it was created for even if
                // _taskId moves on before it first runs.
                _thread.Start(taskId);
            }
        }

        internal override void Close()
        {
            lock (_syncOpenClose)
            {
                if (m_Logger.IsDebugEnabled)
                {
                    m_Logger.Debug(_mapName + ": Close Socket");
                }
                // The base socket is closed first; Clear then stops the dispatcher and drops
                // whatever is still queued, so events received but not yet raised are discarded
                // rather than raised after Close returns.
                base.Close();
                Clear();
            }
        }

        /// <summary>
        /// Ends the current generation: the increment makes ThreadProc's loop condition and
        /// ProcessEvents' per-event check fail, the pulse wakes the dispatcher if it is blocked in
        /// DequeueEvents, and clearing the queue leaves it nothing more to take. Both callers hold
        /// _syncOpenClose, which the plain increment of _taskId relies on.
        /// </summary>
        private void Clear()
        {
            _taskId++;
            lock (_syncQueue)
            {
                // Pulse only marks the waiter; it resumes after this lock is released, by which
                // time the queue is empty, so its DequeueEvents returns an empty array. If the
                // thread was not yet waiting, it may enter Wait after this and sit out the rest of
                // its 1000 ms timeout, so the Join below can take up to about a second.
                Monitor.Pulse(_syncQueue);
                _queue.Clear();
            }
            if (_thread != null)
            {
                // When Open or Close is called from inside an Ex subscriber, Clear runs on the
                // dispatcher thread itself, and joining it would wait for itself forever, so it is
                // only detached. The raised _taskId still makes it stop once the subscriber
                // returns, and a new thread started by Open runs alongside it only until then.
                if (_thread != Thread.CurrentThread)
                {
                    // Returns only after the old thread has finished its current subscriber call
                    // and left its loop, so no event of the old generation is raised after Open or
                    // Close returns. A slow subscriber delays Open and Close by as long, while
                    // _syncOpenClose is held.
                    _thread.Join();
                }
                _thread = null;
            }
        }

        /// <summary>
        /// Like every handler below, only wraps the arguments with their kind and enqueues them;
        /// the dispatcher thread raises the matching Ex event later.
        /// </summary>
        private void OnSimPinStatusReceived(object sender, SimPinStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SimPinStatus, e));
        }

        private void OnRsaKeySizeReceived(object sender, RsaKeySizeReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.RsaKeySize, e));
        }

        private void OnTestAlarmRequestStatusReceived(object sender, TestAlarmRequestStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.TestAlarmRequestStatus, e));
        }

        /// <summary>
        /// The argument is a FileUpdateResponseTypes value rather than an event-args object; it is
        /// stored as object and cast back to FileUpdateResponseTypes in RaiseEvent.
        /// </summary>
        private void OnConfigStatusUpdateFailedReceived(object sender, FileUpdateResponseTypes e)
        {
            EnqueueEvent(new EventItem(EventType.ConfigStatusUpdateFailed, e));
        }

        /// <summary>
        /// FileUpdateResponseReceivedEventArgs is also the argument type for FileTransferResponse
        /// and FileUpdateResponse; only the kind tag keeps these three apart in the queue and
        /// decides which Ex event is raised.
        /// </summary>
        private void OnDebugDiagnosticsResponseReceived(object sender, FileUpdateResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.DebugDiagnosticsResponse, e));
        }

        private void OnFileReadResponseReceived(object sender, FileReadResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.FileReadResponse, e));
        }

        private void OnRebootResponseReceived(object sender, RebootResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.RebootResponse, e));
        }

        private void OnFileTransferResponseReceived(object sender, FileUpdateResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.FileTransferResponse, e));
        }

        private void OnSetSystemUserStateResponseReceived(object sender, SystemUserResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SetSystemUserStateResponse, e));
        }

        private void OnSystemUserStateReceived(object sender, SystemUserStateReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SystemUserState, e));
        }

        private void OnSetSystemUserPasscodeResponseReceived(object sender, SystemUserResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SetSystemUserPasscodeResponse, e));
        }

        private void OnSystemUserPasscodeReceived(object sender, SystemUserPasscodeReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SystemUserPasscode, e));
        }

        /// <summary>
        /// Plain EventArgs, as for the heartbeat response below; the same object is passed on to
        /// the Ex event unchanged.
        /// </summary>
        private void OnSetHeartbeatPeriodResponseReceived(object sender, EventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SetHeartbeatPeriodResponse, e));
        }

        private void OnHeartbeatResponseReceived(object sender, EventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.HeartbeatResponse, e));
        }

        private void OnNetworkConfigurationReceived(object sender, NetworkConfigurationReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.NetworkConfiguration, e));
        }

        private void OnLSNDiagnosticStatusReceived(object sender, LSNDiagnosticStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.LSNDiagnosticStatus, e));
        }

        private void OnLSNDiagnosticDataReceived(object sender, LSNDiagnosticDataReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.LSNDiagnosticData, e));
        }

        private void OnDatabaseConnectionReceived(object sender, DatabaseConnectionReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.DatabaseConnection, e));
        }

        private void OnMD5SumReceived(object sender, MD5SumReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.MD5Sum, e));
        }

        private void OnSoftwareUpdateCompleteReceived(object sender, SoftwareUpdateCompleteReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SoftwareUpdateComplete, e));
        }

        private void OnConfigUpdateCompleteReceived(object sender, ConfigUpdateCompleteReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.ConfigUpdateComplete, e));
        }

        private void OnFileUpdateResponseReceived(object sender, FileUpdateResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.FileUpdateResponse, e));
        }

        private void OnConfigPathReceived(object sender, ConfigPathReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.ConfigPath, e));
        }

        private void OnCallbackNowReceived(object sender, CallbackNowReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.CallbackNow, e));
        }

        private void OnMapPanelTypeReceived(object sender, MapPanelTypeReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.MapPanelType, e));
        }

        private void OnFirmwareNumberReceived(object sender, FirmwareNumberReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.FirmwareNumber, e));
        }

        private void OnSerialNumberReceived(object sender, SerialNumberReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SerialNumber, e));
        }

        private void OnPassphraseResponseReceived(object sender, PassphraseResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.PassphraseResponse, e));
        }

        private void OnPublicKeyResponseReceived(object sender, PublicKeyResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.PublicKeyResponse, e));
        }

        private void OnAuthenticationResponseReceived(object sender, AuthenticationResponseReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.AuthenticationResponse, e));
        }

        private void OnSystemTimeReceived(object sender, SystemTimeReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.SystemTime, e));
        }

        private void OnBypassStatusReceived(object sender, BypassStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.BypassStatus, e));
        }

        /// <summary>
        /// Receives raw PacketReceivedEventArgs, as OnDeviceBDBInformationReceived does, and
        /// RaiseEvent casts both back to that type.
        /// </summary>
        private void OnUserDatabaseSizeThresholdValueReceived(object sender, PacketReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.UserDatabaseSizeThresholdValue, e));
        }

        private void OnBlockStatusReceived(object sender, BlockStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.BlockStatus, e));
        }

        private void OnArmingDeviceStatusReceived(object sender, ArmingDeviceStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.ArmingDeviceStatus, e));
        }

        private void OnDeviceBDBInformationReceived(object sender, PacketReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.DeviceBDBInformation, e));
        }

        private void OnDeactivateStatusReceived(object sender, DeactivateStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.DeactivateStatus, e));
        }

        private void OnDeviceStatusReceived(object sender, DeviceStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.DeviceStatus, e));
        }

        private void OnAreaStatusReceived(object sender, AreaStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.AreaStatus, e));
        }

        private void OnOutputStatusReceived(object sender, OutputStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.OutputStatus, e));
        }

        private void OnBusyStatusReceived(object sender, BusyStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.BusyStatus, e));
        }

        private void OnPanelStatusReceived(object sender, PanelStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.PanelStatus, e));
        }

        private void OnPointStatusReceived(object sender, PointStatusReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.PointStatus, e));
        }

        private void OnCommEventReceived(object sender, CommEventReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.CommEvent, e));
        }

        private void OnUserEventReceived(object sender, UserEventReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.UserEvent, e));
        }

        private void OnInternalProgramReceived(object sender, InternalProgramReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.InternalProgram, e));
        }

        private void OnAreaEventReceived(object sender, AreaEventReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.AreaEvent, e));
        }

        private void OnArmingStateChangeReceived(object sender, ArmingStateChangeReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.ArmingStateChange, e));
        }

        private void OnEventMessageNoSiidReceived(object sender, EventMessageNoSiidReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.EventMessageNoSiid, e));
        }

        private void OnEventMessageOneSiidReceived(object sender, EventMessageOneSiidReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.EventMessageOneSiid, e));
        }

        /// <summary>
        /// Subscribed first in the constructor, but subscription order has no effect on delivery,
        /// which follows the order items were enqueued.
        /// </summary>
        private void OnEventMessageTwoSiidReceived(object sender, EventMessageTwoSiidReceivedEventArgs e)
        {
            EnqueueEvent(new EventItem(EventType.EventMessageTwoSiid, e));
        }
        #endregion

        #region Event handling THREAD

        /// <summary>
        /// Dispatcher loop for one generation: takes a block of queued events and, whenever the
        /// block is not empty, raises them, within a throttling scope when a throttling object
        /// exists. Logs its start and stop under its thread name, which includes the generation id.
        /// </summary>
        private void ThreadProc(object state)
        {
            if (m_Logger.IsDebugEnabled)
            {
                m_Logger.Debug(Thread.CurrentThread.Name + " started");
            }
            int taskId = (int)state;
            // Checked once per block; an empty block after a 1000 ms timeout simply loops back
            // here, so a finished generation is noticed within about one second even when no
            // events arrive.
            while (taskId == _taskId)
            {
                // The block size is read from the throttling object on every pass, so it can
                // change between blocks; without one it is 20. Example: with 45 queued and a size
                // of 20, successive passes take 20, 20 and 5.
                EventItem[] events = DequeueEvents(_eventThrottling != null ? _eventThrottling.SizeOfEventBlock : 20);
                if (events.Length > 0)
                {
                    if (_eventThrottling != null)
                    {
                        // The object returned by Throttle is disposed once the whole block has
                        // been raised, or when a subscriber throws, so the scope covers exactly
                        // the events.Length events of this block.
                        using (_eventThrottling.Throttle(this, events.Length))
                        {
                            ProcessEvents(taskId, events);
                        }
                    }
                    else
                    {
                        ProcessEvents(taskId, events);
                    }
                }
            }
            if (m_Logger.IsDebugEnabled)
            {
                m_Logger.Debug(Thread.CurrentThread.Name + " stopped");
            }
        }

        /// <summary>
        /// Raises the block's items in order, checking the generation before each one, so an Open
        /// or Close that arrives mid-block stops the rest of the block from being raised; those
        /// items are dropped, just like the queue that Clear empties.
        /// </summary>
        private void ProcessEvents(int taskId, IEnumerable<EventItem> events)
        {
            foreach (EventItem eventItem in events)
            {
                if (taskId != _taskId)
                {
                    break;
                }
                if (eventItem != null)
                {
                    RaiseEvent(eventItem);
                }
            }
        }

        /// <summary>
        /// Maps the kind to its Ex event and casts the stored argument back. Each event field is
        /// copied to a local before the null test so that a subscriber removed on another thread
        /// between test and call cannot lead to invoking null. Nothing here catches exceptions, so
        /// one thrown by a subscriber leaves ProcessEvents and ThreadProc and ends this dispatcher
        /// thread.
        /// </summary>
        private void RaiseEvent(EventItem eventItem)
        {
            if (m_Logger.IsDebugEnabled)
            {
                m_Logger.DebugFormat("{0}: RaiseEvent {1}", _mapName, eventItem);
            }
            // Case order does not matter, and each enum value appears once; if an argument does
            // not match the type its case expects, the cast throws InvalidCastException.
            switch (eventItem.EventType)
            {
                case EventType.EventMessageOneSiid:
                    var eventMessageOneSiidReceivedEx = EventMessageOneSiidReceivedEx;
                    if (eventMessageOneSiidReceivedEx != null)
                        eventMessageOneSiidReceivedEx(this, (EventMessageOneSiidReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.EventMessageTwoSiid:
                    // The local is named without the Ex suffix but holds
                    // EventMessageTwoSiidReceivedEx, like every other case.
                    var eventMessageTwoSiidReceived = EventMessageTwoSiidReceivedEx;
                    if (eventMessageTwoSiidReceived != null)
                        eventMessageTwoSiidReceived(this, (EventMessageTwoSiidReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.EventMessageNoSiid:
                    var eventMessageNoSiidReceivedEx = EventMessageNoSiidReceivedEx;
                    if (eventMessageNoSiidReceivedEx != null)
                        eventMessageNoSiidReceivedEx(this, (EventMessageNoSiidReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.ArmingStateChange:
                    var armingStateChangeReceivedEx = ArmingStateChangeReceivedEx;
                    if (armingStateChangeReceivedEx != null)
                        armingStateChangeReceivedEx(this, (ArmingStateChangeReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.AreaEvent:
                    var areaEventReceivedEx = AreaEventReceivedEx;
                    if (areaEventReceivedEx != null)
                        areaEventReceivedEx(this, (AreaEventReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.InternalProgram:
                    var internalProgramReceivedEx = InternalProgramReceivedEx;
                    if (internalProgramReceivedEx != null)
                        internalProgramReceivedEx(this, (InternalProgramReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.UserEvent:
                    var userEventReceivedEx = UserEventReceivedEx;
                    if (userEventReceivedEx != null)
                        userEventReceivedEx(this, (UserEventReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.CommEvent:
                    var commEventReceivedEx = CommEventReceivedEx;
                    if (commEventReceivedEx != null)
                        commEventReceivedEx(this, (CommEventReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.PointStatus:
                    var pointStatusReceivedEx = PointStatusReceivedEx;
                    if (pointStatusReceivedEx != null)
                        pointStatusReceivedEx(this, (PointStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.PanelStatus:
                    var panelStatusReceivedEx = PanelStatusReceivedEx;
                    if (panelStatusReceivedEx != null)
                        panelStatusReceivedEx(this, (PanelStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.BusyStatus:
                    var busyStatusReceivedEx = BusyStatusReceivedEx;
                    if (busyStatusReceivedEx != null)
                        busyStatusReceivedEx(this, (BusyStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.OutputStatus:
                    var outputStatusReceivedEx = OutputStatusReceivedEx;
                    if (outputStatusReceivedEx != null)
                        outputStatusReceivedEx(this, (OutputStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.AreaStatus:
                    var areaStatusReceivedEx = AreaStatusReceivedEx;
                    if (areaStatusReceivedEx != null)
                        areaStatusReceivedEx(this, (AreaStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.DeviceStatus:
                    var deviceStatusReceivedEx = DeviceStatusReceivedEx;
                    if (deviceStatusReceivedEx != null)
                        deviceStatusReceivedEx(this, (DeviceStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.DeactivateStatus:
                    var deactivateStatusReceivedEx = DeactivateStatusReceivedEx;
                    if (deactivateStatusReceivedEx != null)
                        deactivateStatusReceivedEx(this, (DeactivateStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                // Raw packet arguments, cast back to PacketReceivedEventArgs as
                // OnDeviceBDBInformationReceived enqueued them.
                case EventType.DeviceBDBInformation:
                    var deviceBDBInformationReceivedEx = DeviceBDBInformationReceivedEx;
                    if (deviceBDBInformationReceivedEx != null)
                        deviceBDBInformationReceivedEx(this, (PacketReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.ArmingDeviceStatus:
                    var armingDeviceStatusReceivedEx = ArmingDeviceStatusReceivedEx;
                    if (armingDeviceStatusReceivedEx != null)
                        armingDeviceStatusReceivedEx(this, (ArmingDeviceStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.BlockStatus:
                    var blockStatusReceivedEx = BlockStatusReceivedEx;
                    if (blockStatusReceivedEx != null)
                        blockStatusReceivedEx(this, (BlockStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.UserDatabaseSizeThresholdValue:
                    var userDatabaseSizeThresholdValueReceivedEx = UserDatabaseSizeThresholdValueReceivedEx;
                    if (userDatabaseSizeThresholdValueReceivedEx != null)
                        userDatabaseSizeThresholdValueReceivedEx(this, (PacketReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.BypassStatus:
                    var bypassStatusReceivedEx = BypassStatusReceivedEx;
                    if (bypassStatusReceivedEx != null)
                        bypassStatusReceivedEx(this, (BypassStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.SystemTime:
                    var systemTimeReceivedEx = SystemTimeReceivedEx;
                    if (systemTimeReceivedEx != null)
                        systemTimeReceivedEx(this, (SystemTimeReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.AuthenticationResponse:
                    var authenticationResponseReceivedEx = AuthenticationResponseReceivedEx;
                    if (authenticationResponseReceivedEx != null)
                        authenticationResponseReceivedEx(this, (AuthenticationResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.PublicKeyResponse:
                    var publicKeyResponseReceivedEx = PublicKeyResponseReceivedEx;
                    if (publicKeyResponseReceivedEx != null)
                        publicKeyResponseReceivedEx(this, (PublicKeyResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.PassphraseResponse:
                    var passphraseResponseReceivedEx = PassphraseResponseReceivedEx;
                    if (passphraseResponseReceivedEx != null)
                        passphraseResponseReceivedEx(this, (PassphraseResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.SerialNumber:
                    var serialNumberReceivedEx = SerialNumberReceivedEx;
                    if (serialNumberReceivedEx != null)
                        serialNumberReceivedEx(this, (SerialNumberReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.FirmwareNumber:
                    var firmwareNumberReceivedEx = FirmwareNumberReceivedEx;
                    if (firmwareNumberReceivedEx != null)
                        firmwareNumberReceivedEx(this, (FirmwareNumberReceivedEventArgs) eventItem.EventArgs);
                    break;
                // The RsaKeySize kind raises RSAkeySizeReceivedEx, the Ex event that keeps the
                // base event's spelling.
                case EventType.RsaKeySize:
                    var rsaKeySizeReceivedEx = RSAkeySizeReceivedEx;
                    if (rsaKeySizeReceivedEx != null)
                        rsaKeySizeReceivedEx(this, (RsaKeySizeReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.MapPanelType:
                    var mapPanelTypeReceivedEx = MapPanelTypeReceivedEx;
                    if (mapPanelTypeReceivedEx != null)
                        mapPanelTypeReceivedEx(this, (MapPanelTypeReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.CallbackNow:
                    var callbackNowReceivedEx = CallbackNowReceivedEx;
                    if (callbackNowReceivedEx != null)
                        callbackNowReceivedEx(this, (CallbackNowReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.ConfigPath:
                    var configPathReceivedEx = ConfigPathReceivedEx;
                    if (configPathReceivedEx != null)
                        configPathReceivedEx(this, (ConfigPathReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.FileUpdateResponse:
                    var fileUpdateResponseReceivedEx = FileUpdateResponseReceivedEx;
                    if (fileUpdateResponseReceivedEx != null)
                        fileUpdateResponseReceivedEx(this, (FileUpdateResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.ConfigUpdateComplete:
                    var configUpdateCompleteReceivedEx = ConfigUpdateCompleteReceivedEx;
                    if (configUpdateCompleteReceivedEx != null)
                        configUpdateCompleteReceivedEx(this, (ConfigUpdateCompleteReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.SoftwareUpdateComplete:
                    var softwareUpdateCompleteReceivedEx = SoftwareUpdateCompleteReceivedEx;
                    if (softwareUpdateCompleteReceivedEx != null)
                        softwareUpdateCompleteReceivedEx(this, (SoftwareUpdateCompleteReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.MD5Sum:
                    var md5SumReceivedEx = MD5SumReceivedEx;
                    if (md5SumReceivedEx != null)
                        md5SumReceivedEx(this, (MD5SumReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.DatabaseConnection:
                    var databaseConnectionReceivedEx = DatabaseConnectionReceivedEx;
                    if (databaseConnectionReceivedEx != null)
                        databaseConnectionReceivedEx(this, (DatabaseConnectionReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.LSNDiagnosticData:
                    var lsnDiagnosticDataReceivedEx = LSNDiagnosticDataReceivedEx;
                    if (lsnDiagnosticDataReceivedEx != null)
                        lsnDiagnosticDataReceivedEx(this, (LSNDiagnosticDataReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.LSNDiagnosticStatus:
                    var lsnDiagnosticStatusReceivedEx = LSNDiagnosticStatusReceivedEx;
                    if (lsnDiagnosticStatusReceivedEx != null)
                        lsnDiagnosticStatusReceivedEx(this, (LSNDiagnosticStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.NetworkConfiguration:
                    var networkConfigurationReceivedEx = NetworkConfigurationReceivedEx;
                    if (networkConfigurationReceivedEx != null)
                        networkConfigurationReceivedEx(this, (NetworkConfigurationReceivedEventArgs) eventItem.EventArgs);
                    break;
                // HeartbeatResponse and SetHeartbeatPeriodResponse carry plain EventArgs, so the
                // cast here only restores the static type.
                case EventType.HeartbeatResponse:
                    var heartbeatResponseReceivedEx = HeartbeatResponseReceivedEx;
                    if (heartbeatResponseReceivedEx != null)
                        heartbeatResponseReceivedEx(this, (EventArgs) eventItem.EventArgs);
                    break;
                case EventType.SetHeartbeatPeriodResponse:
                    var setHeartbeatPeriodResponseReceivedEx = SetHeartbeatPeriodResponseReceivedEx;
                    if (setHeartbeatPeriodResponseReceivedEx != null)
                        setHeartbeatPeriodResponseReceivedEx(this, (EventArgs) eventItem.EventArgs);
                    break;
                case EventType.SystemUserPasscode:
                    var systemUserPasscodeReceivedEx = SystemUserPasscodeReceivedEx;
                    if (systemUserPasscodeReceivedEx != null)
                        systemUserPasscodeReceivedEx(this, (SystemUserPasscodeReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.SetSystemUserPasscodeResponse:
                    var setSystemUserPasscodeResponseReceivedEx = SetSystemUserPasscodeResponseReceivedEx;
                    if (setSystemUserPasscodeResponseReceivedEx != null)
                        setSystemUserPasscodeResponseReceivedEx(this, (SystemUserResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.SystemUserState:
                    var systemUserStateReceivedEx = SystemUserStateReceivedEx;
                    if (systemUserStateReceivedEx != null)
                        systemUserStateReceivedEx(this, (SystemUserStateReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.SetSystemUserStateResponse:
                    var setSystemUserStateResponseReceivedEx = SetSystemUserStateResponseReceivedEx;
                    if (setSystemUserStateResponseReceivedEx != null)
                        setSystemUserStateResponseReceivedEx(this, (SystemUserResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.FileTransferResponse:
                    var fileTransferResponseReceivedEx = FileTransferResponseReceivedEx;
                    if (fileTransferResponseReceivedEx != null)
                        fileTransferResponseReceivedEx(this, (FileUpdateResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.RebootResponse:
                    var rebootResponseReceivedEx = RebootResponseReceivedEx;
                    if (rebootResponseReceivedEx != null)
                        rebootResponseReceivedEx(this, (RebootResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.FileReadResponse:
                    var fileReadResponseReceivedEx = FileReadResponseReceivedEx;
                    if (fileReadResponseReceivedEx != null)
                        fileReadResponseReceivedEx(this, (FileReadResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                case EventType.DebugDiagnosticsResponse:
                    var debugDiagnosticsResponseReceivedEx = DebugDiagnosticsResponseReceivedEx;
                    if (debugDiagnosticsResponseReceivedEx != null)
                        debugDiagnosticsResponseReceivedEx(this, (FileUpdateResponseReceivedEventArgs) eventItem.EventArgs);
                    break;
                // Cast to FileUpdateResponseTypes, matching what
                // OnConfigStatusUpdateFailedReceived enqueued.
                case EventType.ConfigStatusUpdateFailed:
                    var configStatusUpdateFailedReceivedEx = ConfigStatusUpdateFailedReceivedEx;
                    if (configStatusUpdateFailedReceivedEx != null)
                        configStatusUpdateFailedReceivedEx(this, (FileUpdateResponseTypes) eventItem.EventArgs);
                    break;
                case EventType.TestAlarmRequestStatus:
                    var testAlarmRequestStatusReceivedEx = TestAlarmRequestStatusReceivedEx;
                    if (testAlarmRequestStatusReceivedEx != null)
                        testAlarmRequestStatusReceivedEx(this, (TestAlarmRequestStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
                // Last case; with no default, a kind that has no case here is raised to no one.
                case EventType.SimPinStatus:
                    var simPinStatusReceivedEx = SimPinStatusReceivedEx;
                    if (simPinStatusReceivedEx != null)
                        simPinStatusReceivedEx(this, (SimPinStatusReceivedEventArgs) eventItem.EventArgs);
                    break;
            }
        }

        /// <summary>
        /// Producer side, called from the base event handlers on the thread that raised the base
        /// event. Null items are ignored. One pulse per item is enough, because the dispatcher
        /// takes up to a whole block each time it wakes, and a pulse while it is not waiting is
        /// harmless since it checks the count before waiting.
        /// </summary>
        private void EnqueueEvent(EventItem eventItem)
        {
            if (eventItem != null)
            {
                if (m_Logger.IsDebugEnabled)
                {
                    m_Logger.DebugFormat("{0}: Enqueue event {1}", _mapName, eventItem);
                }
                lock (_syncQueue)
                {
                    if (_queue != null)
                    {
                        _queue.Enqueue(eventItem);
                        Monitor.Pulse(_syncQueue);
                    }
                }
            }
        }

        /// <summary>
        /// Consumer side, called only by ThreadProc. If the queue is empty, Wait releases
        /// _syncQueue so producers can enqueue, and reacquires it before returning, either on a
        /// pulse or after 1000 ms. It waits at most once, so it can return an empty array after a
        /// timeout or after the pulse from Clear; ThreadProc treats an empty array as "nothing
        /// yet".
        /// </summary>
        private EventItem[] DequeueEvents(int eventsCountToGet)
        {
            lock (_syncQueue)
            {
                if (_queue.Count == 0)
                {
                    Monitor.Wait(_syncQueue, TimeSpan.FromMilliseconds(1000));
                }
                // The array holds at most eventsCountToGet items, oldest first. Example: 7 queued
                // with a block size of 20 gives 7 items; 45 queued gives 20 and leaves 25 for
                // later passes.
                var eventInfos = new EventItem[Math.Min(_queue.Count, eventsCountToGet)];
                for (int i = 0; i < eventInfos.Length; i++)
                {
                    // The count and these Dequeue calls run under one lock, so the queue cannot be
                    // emptied by Clear between sizing the array and filling it; producers block
                    // until the block has been taken.
                    eventInfos[i] = _queue.Dequeue();
                }
                return eventInfos;
            }
        }
        #endregion
    }
}
