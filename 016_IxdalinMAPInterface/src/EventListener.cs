#region

using System;
using System.Text;
using System.Threading;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Communication.Protocol;
using Ixdalin.MAP.Core;
using log4net;
using PostSharp.Aspects;

#endregion

namespace Ixdalin.MAP.Interface
{
    /// <summary>
    /// Listens to panel events and schedules the processing (asynchronously if needed)
    /// </summary>
    [Serializable]
    public class EventListener : MarshalByRefObject
    {
        private readonly ILog logger;

        private readonly StateMachine stateMachine;

        private readonly object queueLock;
        /// <summary>
        /// A non-generic queue is used because it holds many unrelated event argument types. Each
        /// message handler enqueues its arguments unchanged and leaves all interpretation to the
        /// state machine.
        /// </summary>
        private readonly System.Collections.Queue queue;
        /// <summary>
        /// Returns the panel connected to this listener
        /// </summary>
        /// <returns>Currently connected panel</returns>
        public Panel ConnectedPanel { get; private set; }

        #region Constructors

        /// <summary>
        /// Constructor for event listener using the panel we are connecting to
        /// </summary>
        /// <param name="panel">Connected panel</param>
        public EventListener(Panel panel)
        {
            // The lock object stays private to this listener, so it only serializes the handlers
            // below that enqueue; the state machine is handed the queue but not this lock.
            queueLock = new object();
            ConnectedPanel = panel;
            logger = LogManager.GetLogger(typeof(EventListener));
            // The queue must exist before the state machine is built, because the same instance is
            // passed in and shared between the handlers here (producers) and the state machine
            // (consumer).
            queue = System.Collections.Queue.Synchronized(new System.Collections.Queue());
            stateMachine = new StateMachine(ConnectedPanel, queue);
            // The state machine starts inside the constructor, so it is already running when the
            // first event handler fires and queued messages do not wait for a separate start call.
            stateMachine.StartStateMachine();
        }
        #endregion

        #region Core Events

        /// <summary>
        /// The OnDisconnected event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnDisconnected(object sender, EventArgs args)
        {
            // The placeholders are out of order on purpose: {1} is the panel Siid, {0} the event
            // arguments and {2} the thread id.
            logger.DebugFormat("Disconnect event received for panel {1} with argument {0} and thread id {2}", args,
                               ConnectedPanel.Siid, Thread.CurrentThread.ManagedThreadId);
            // A disconnect event from the transport is answered by disconnecting the panel object
            // as well, so its own state follows the connection.
            ConnectedPanel.Disconnect();
        }

        /// <summary>
        /// The OnBadDataReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="packet"></param>
        public void OnBadDataReceived(object sender, Packet packet)
        {
            // The builder stays empty when the packet is null, so the log line then shows no bytes
            // instead of throwing.
            var builder = new StringBuilder();

            if (packet != null)
            {
                foreach (var b in packet.Data)
                {
                    // Each byte is appended in decimal with no separator, so bytes 1, 23 and 4 all
                    // run together as "1234". The logged text cannot be split back into the
                    // original bytes.
                    builder.Append(b.ToString());
                }
            }

            logger.DebugFormat("OnBadDataReceived for panel {0} contained bytes: {1} and thread id {2}",
                               ConnectedPanel.Siid, builder, Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// The OnAuthenticationFailed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnAuthenticationFailed(object sender, AuthenticationResponseReceivedEventArgs e)
        {
            logger.DebugFormat("OnAuthenticationFailed: {0} for panel {1} and thread id {2}",
                               e.AuthenticationErrorCodeType, ConnectedPanel.Siid, Thread.CurrentThread.ManagedThreadId);

            // Marks the panel as not authenticated so that later checks on the panel do not treat
            // the connection as usable.
            ConnectedPanel.Authenticated = false;
        }

        /// <summary>
        /// The OnAuthenticationSuccessful event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnAuthenticationSuccessful(object sender, EventArgs e)
        {
            logger.DebugFormat("OnAuthenticationSuccessful for panel {0} with thread id {1}",
                               ConnectedPanel.Siid, Thread.CurrentThread.ManagedThreadId);
            // The flag is set before the connection test so that the test runs against a panel
            // already marked as authenticated.
            ConnectedPanel.Authenticated = true;

            ConnectedPanel.TestConnection();
        }

        /// <summary>
        /// The OnHeartbeatSent event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnHeartbeatSent(object sender, EventArgs args)
        {
            logger.DebugFormat("OnHeartbeatSent for panel {0} and thread id {1}", ConnectedPanel.Siid,
                               Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// The OnHeartbeatAckReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnHeartbeatAckReceived(object sender, EventArgs args)
        {
            logger.DebugFormat("OnHeartbeatAckReceived for panel {0} and thread id {1}",
                               ConnectedPanel.Siid, Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// The OnHeartbeatTimeout event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnHeartbeatTimeout(object sender, EventArgs args)
        {
            logger.WarnFormat("OnHeartbeatTimeout received {0}, reconnecting for panel {1} and thread id {2}", args,
                              ConnectedPanel.Siid, Thread.CurrentThread.ManagedThreadId);
            // The log line says "reconnecting", but this handler only disconnects. Any reconnect
            // has to come from whatever reacts to the disconnect.
            ConnectedPanel.Disconnect();
        }

        /// <summary>
        /// The OnInactivityTimeout event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnInactivityTimeout(object sender, EventArgs args)
        {
            // This log line has no panel Siid, unlike the other handlers, so the message alone
            // does not identify which panel timed out.
            logger.DebugFormat("OnInactivityTimeOut received {0} with thread id {1}, resetting watchdog", args,
                               Thread.CurrentThread.ManagedThreadId);
            // An inactivity timeout does not drop the connection; it only restarts the watchdog,
            // so a quiet but healthy panel stays connected.
            ConnectedPanel.ResetInactivityWatchdog();
        }

        /// <summary>
        /// The OnConnectionLost event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnConnectionLost(object sender, EventArgs args)
        {
            logger.WarnFormat("OnConnectLost event received {0}, disconnecting for panel {1} with thread id {2}", args,
                              ConnectedPanel.Siid, Thread.CurrentThread.ManagedThreadId);
            // A lost connection is handled the same way as a heartbeat timeout: it is logged as a
            // warning and the panel is disconnected.
            ConnectedPanel.Disconnect();
        }

        #endregion

        #region Message Events

        /// <summary>
        /// The OnEventMessageNoSiidReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnEventMessageNoSiidReceived(object sender, EventMessageNoSiidReceivedEventArgs args)
        {
            // Every queued message type follows this same pattern: the arguments are enqueued
            // under the lock and returned at once, so the calling thread is not held up by
            // processing.
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnEventMessageOneSiidReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnEventMessageOneSiidReceived(object sender, EventMessageOneSiidReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnEventMessageTwoSiidReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnEventMessageTwoSiidReceived(object sender, EventMessageTwoSiidReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnPointStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnPointStatusReceived(object sender, PointStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnPanelStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnPanelStatusReceived(object sender, PanelStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnBusyStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnBusyStatusReceived(object sender, BusyStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnSetHeartbeatPeriodResponseReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnSetHeartbeatPeriodResponseReceived(object sender, EventArgs args)
        {
            // This response is only logged and is not queued, so the state machine never sees it.
            logger.DebugFormat("Set Heartbeat period response received {0}", args);
        }

        /// <summary>
        /// The OnOutputStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnOutputStatusReceived(object sender, OutputStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnAreaStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnAreaStatusReceived(object sender, AreaStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnDeviceStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnDeviceStatusReceived(object sender, DeviceStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }
        /// <summary>
        /// The OnDeactivateStatusReceivedEvent event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnDeactivateStatusReceived(object sender, DeactivateStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The event handler for backwards compatability with MAP 4.2.27
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnArmingDeviceStatusReceived(object sender, ArmingDeviceStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnAreaEventReceived event handler for backwards compatability with MAP 4.2.27
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnAreaEventReceived(object sender, AreaEventReceivedEventArgs args)
        {
            // This message is logged as a warning and dropped, not queued. Reading args fields
            // throws if args is null.
            logger.WarnFormat("TODO: AreaEventReceived event {0} for area {1}, condition={2}", args.EventType, args.AreaSIID,
                              args.Condition);
        }

        /// <summary>
        /// The OnArmingStateChangeReceived event handler for backwards compatability with MAP 4.2.27
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnArmingStateChangeReceived(object sender, ArmingStateChangeReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnBlockStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnBlockStatusReceived(object sender, BlockStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnBypassStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnBypassStatusReceived(object sender, BypassStatusReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnCommEventReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnCommEventReceived(object sender, CommEventReceivedEventArgs args)
        {
            // This event is logged as not handled and is dropped. Nothing about it reaches the
            // state machine.
            logger.WarnFormat("CommEventReceived event {0} for destination={1} with condition={2} not handled.", args.EventType,
                              args.Destination, args.Condition);
        }

        /// <summary>
        /// The OnInternalProgramReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnInternalProgramReceived(object sender, InternalProgramReceivedEventArgs args)
        {
            lock (queueLock)
            {
                queue.Enqueue(args);
            }
        }

        /// <summary>
        /// The OnSerialNumberReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnSerialNumberReceived(object sender, SerialNumberReceivedEventArgs args)
        {
            // These warning-only handlers record that the message arrived and then drop it. To
            // make the state machine handle one, it must be enqueued like the status handlers
            // above.
            logger.WarnFormat("TODO: SerialNumberReceived SN={0}", args.SerialNumber);
        }

        /// <summary>
        /// The OnSimPinStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnSimPinStatusReceived(object sender, SimPinStatusReceivedEventArgs args)
        {
            logger.WarnFormat("TODO SimPinStatusReceived SimPin={0}", args.Status.SimPinState);
        }

        /// <summary>
        /// The OnSystemTimeReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnSystemTimeReceived(object sender, SystemTimeReceivedEventArgs args)
        {
            logger.WarnFormat("TODO: SystemTimeReceived {0}", args.Timestamp);
        }

        /// <summary>
        /// The OnTestAlarmRequestStatusReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnTestAlarmRequestStatusReceived(object sender, TestAlarmRequestStatusReceivedEventArgs args)
        {
            logger.WarnFormat("TODO: TestAlarmRequestStatusReceived {0}", args.Status.TestAlarmRequestStatusTypes);
        }

        /// <summary>
        /// The OnUserEventReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void OnUserEventReceived(object sender, UserEventReceivedEventArgs args)
        {
            logger.WarnFormat("TODO: UserEventReceived user={0}, condition={1}", args.UserID, args.Condition);
        }

        /// <summary>
        /// The OnConfigurationDownloadSuccess event handler
        /// </summary>
        /// <param name="e">Event argument</param>
        public void OnConfigurationDownloadSuccess(object e)
        {
            // The configuration download handlers ignore their argument and only log a warning.
            logger.Warn("TODO: ConfigurationDownloadSuccess");
        }

        /// <summary>
        /// The OnConfigurationDownloadError event handler
        /// </summary>
        /// <param name="e">Event argument</param>
        public void OnConfigurationDownloadError(object e)
        {
            logger.Warn("TODO: ConfigurationDownloadError");
        }

        /// <summary>
        /// The OnConfigurationDownloadTimeout event handler
        /// </summary>
        /// <param name="e">Event argument</param>
        public void OnConfigurationDownloadTimeout(object e)
        {
            logger.Warn("TODO: ConfigurationDownloadTimeout");
        }
        /// <summary>
        /// Stops the state machine that processes the queue of messages
        /// </summary>
        public void Stop()
        {
            // This stops only the background processing. The listener's handlers have no check of
            // their own against being called after Stop.
            stateMachine.StopStateMachine();
        }

        #endregion

        #region MAP 5.x Interface Events

        /// <summary>
        /// The OnCallbackNowReceived event handler
        /// </summary>
        /// <param name="e">Event argument</param>
        /// <param name="sender"></param>
        public void OnCallbackNowReceived(object sender, CallbackNowReceivedEventArgs e)
        {
            // This only logs the challenge phrase; no callback is started.
            logger.WarnFormat("TODO: CallbackNowReceived challenge phrase {0}", e.ChallengePhrase);
        }

        /// <summary>
        /// The OnDeviceDBDInformationReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="packet"></param>
        public void OnDeviceDBDInformationReceived(object sender, PacketReceivedEventArgs packet)
        {
            // Only the data length is logged; the packet contents are not processed.
            logger.WarnFormat("TODO DeviceDBDInformationReceived data length {0}", packet.Packet.DataLength);
        }

        /// <summary>
        /// The OnAuthenticationResponseReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Event argument</param>
        public void OnAuthenticationResponseReceived(object sender, AuthenticationResponseReceivedEventArgs e)
        {
            // This logs the acknowledgement type and nothing more. The authenticated state changes
            // only in the success and failure handlers above.
            logger.WarnFormat("TODO AuthenticationResponseReceived {0}", e.AckType);
        }

        /// <summary>
        /// The OnDebugDiagnosticResponseReceived event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Event argument</param>
        public void OnDebugDiagnosticResponseReceived(object sender, FileUpdateResponseReceivedEventArgs e)
        {
            // This logs the file path, request type and response type and does nothing else with
            // the response.
            logger.WarnFormat("TODO DebugDiagnosticResponseReceived file path {0}, request type {1}, response type {2}", e.FilePath, e.RequestType, e.ResponseType);
        }
        #endregion
    }
}
