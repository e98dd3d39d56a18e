/*
 * Proxies a VSG device over RCP through an injected client provider. It verifies login and the
 * minimum software version, keeps polling the device to track connection state, reads and writes
 * configuration, and turns pushed state messages into change events. Each request passes the
 * caller's callback to the provider as the state object; an internal handler gets it back, builds
 * an RcpCallResponse from the reply header and payload, and invokes it. Pushed messages are
 * compared with per-line last-seen state arrays, and only changes are queued under a lock for a
 * one-second flush timer. The expected order is VerifyLogin, then SubscribeEvents and the
 * configuration calls, then Disconnect or Dispose.
 */
namespace Ixdalin.RcpProxy
{
    using System;
    using System.Collections.Concurrent;
    using System.Configuration;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Ixdalin.Infrastructure.ArgumentGuard;
    using Ixdalin.RcpProxy.Events;
    using Ixdalin.RcpProxy.VsgDataStructures;
    using log4net;
    using RcpCallback = Vcs.RcpPlus.RcpCallback;
    using RcpHeader = Vcs.RcpPlus.RcpHeader;
    using RcpInputStream = Vcs.RcpPlus.RcpInputStream;

    /// <summary>
    /// VSG Manager
    /// </summary>
    public class VsgRcpManager : IVsgRcpManager
    {
        #region fields
        /// <summary>
        /// Logger instance
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(VsgRcpManager));
        /// <summary>
        /// Disposed check
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Minimum supported VSG version
        /// </summary>
        public static readonly Version SupportedVsgVersion = new Version("7.2");

        /// <summary>
        /// Lock shared by GetRcpMessageCallback, the flush timer handler and the subscribe methods;
        /// it guards the event queue and the start and stop of the flush timer.
        /// </summary>
        private object eventSyncObject = new object();
        /// <summary>
        /// Last alarm word seen per video line, indexed by line number minus one. It starts all
        /// zero, so the first message with a set bit reports that bit as On.
        /// </summary>
        private readonly ushort[] currentVideoAlarms = new ushort[32];
        /// <summary>
        /// Last IVA detector bitmask per video line, one bit per detector 1 to 16. The next message
        /// is compared with it bit by bit.
        /// </summary>
        private readonly ushort[] currentVideoDetectors = new ushort[32];
        /// <summary>
        /// Last audio alarm value per line. Only the bit tested in ParseAuprocAlarmEventPayload
        /// raises events, but the whole value is stored.
        /// </summary>
        private readonly uint[] currentAudioAlarms = new uint[32];
        private readonly byte[] currentRelayState = new byte[255];
        /// <summary>
        /// Last input pin byte per line, with the same indexing and zero start as the relay array.
        /// </summary>
        private readonly byte[] currentInputState = new byte[255];
        /// <summary>
        /// Batches of change events waiting for the flush timer; each entry holds the events from
        /// one pushed message. It is only read or written inside eventSyncObject.
        /// </summary>
        private readonly System.Collections.Generic.List<RcpEventArgs> lanlezoEventQueueList = new System.Collections.Generic.List<RcpEventArgs>();

        /// <summary>
        /// Timer to run lanlezo poll mechanism.
        /// </summary>
        private readonly System.Timers.Timer lanlezoEventWorkerTimer;
        /// <summary>
        /// Timer to run connect verifier.
        /// </summary>
        private readonly System.Timers.Timer rcpClientConnectTimer;
        /// <summary>
        /// Rcp client provider instance to facilitate communication.
        /// </summary>
        private IRcpClientProvider clientProvider;
        /// <summary>
        /// Represents that disconnect request has been issued to close the connection
        /// </summary>
        private bool isDisconnectRequested;
        /// <summary>
        /// Represents the id assigned to subscriber when subscribing to events
        /// </summary>
        private long eventSubscriberId;
        #endregion

        /// <summary>
        /// Event raised when connection state is changed.
        /// </summary>
        public event EventHandler<ConnectionStateChangeArgs> ConnectionStateChanged;

        /// <summary>
        /// Event raised when event messages received from VSG.
        /// </summary>
        public event EventHandler<System.Collections.Generic.IEnumerable<RcpEventArgs>> LanlezoEventReceived;

        /// <summary>
        /// Runs once before first use and lets the app setting MinimumSupportedVsgVersion replace
        /// the 7.2 default, which the field initializer assigns before this body runs.
        /// </summary>
        static VsgRcpManager()
        {
            Version version;
            // A missing key yields null and a malformed value fails the parse; in both cases the
            // default stays and the problem is only logged.
            if (Version.TryParse(ConfigurationManager.AppSettings["MinimumSupportedVsgVersion"], out version))
            {
                SupportedVsgVersion = version;
            }
            else
            {
                logger.Info(string.Format("Could not read minimum supported VSG version from App.config file, using default {0}.", SupportedVsgVersion));
            }
        }

        /// <summary>
        /// Only wires up the timers and starts neither. The connect timer starts after a successful
        /// version check, and the flush timer starts on SubscribeEvents.
        /// </summary>
        public VsgRcpManager(IRcpClientProvider rcpClientProvider)
        {
            // Rejects a null provider here, since every request goes through it.
            ArgumentGuard.VerifyNullObject(rcpClientProvider, "rcpClientProvider");

            this.clientProvider = rcpClientProvider;

            // Connection checks are 5000 ms apart. The handler stops the timer and restarts it
            // only when a reply arrives, so checks never overlap.
            this.rcpClientConnectTimer = new System.Timers.Timer(5000);
            this.rcpClientConnectTimer.Elapsed += this.OnRcpClientConnectTimerElapsed;

            // Every 1000 ms the queued change events are delivered to LanlezoEventReceived as one
            // batch.
            this.lanlezoEventWorkerTimer = new System.Timers.Timer(1000);
            this.lanlezoEventWorkerTimer.Elapsed += this.OnLanlezoEventWorkerTimerElapsed;
        }

        #region public methods

        /// <summary>
        /// IDisposable implementation which will clear resources, if available any.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method which will stop the timers and close the connection
        /// </summary>
        /// <param name="disposing">if calling dispose explicitly</param>
        protected virtual void Dispose(bool disposing)
        {
            // The isDisposed check makes a second Dispose do nothing, and a call with disposing
            // false does nothing either.
            if (disposing && !this.isDisposed)
            {
                // The flush timer is stopped first to end the flush cycle. isDisposed is set only
                // after Disconnect, because Disconnect calls CheckIfDisposed and would throw once
                // the flag is set.
                this.lanlezoEventWorkerTimer.Stop();
                this.lanlezoEventWorkerTimer.Dispose();
                this.Disconnect();
                this.rcpClientConnectTimer.Dispose();

                this.isDisposed = true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is device online
        /// </summary>
        public bool IsConnected { get; internal set; }

        /// <summary>
        /// Marks the disconnect as requested, tells the provider to disconnect, stops the connect
        /// timer and drops the provider reference. Afterwards IsConnected stays false, so the
        /// requests that check it answer their callback with ConnectionError, and GetCameraName
        /// sends nothing.
        /// </summary>
        public void Disconnect()
        {
            this.CheckIfDisposed();
            // Set before the timer is stopped, so a connect tick that fires afterwards returns
            // without polling.
            this.isDisconnectRequested = true;
            this.IsConnected = false;

            this.clientProvider?.Disconnect();
            this.rcpClientConnectTimer.Stop();
            this.clientProvider = null;
        }

        /// <summary>
        /// Requires IsConnected. It registers GetRcpMessageCallback for pushed messages and keeps
        /// the returned id for UnsubscribeEvents. It then empties the queue and starts the flush
        /// timer under the lock, so no stale batch from an earlier subscription is delivered.
        /// </summary>
        public void SubscribeEvents()
        {
            this.CheckIfDisposed();
            if (this.IsConnected)
            {
                logger.Info("Trying to subscribe to event messages from VSG (" + this.clientProvider?.ToString() + ").");
                eventSubscriberId = this.clientProvider.SubscribeEventMessages(this.GetRcpMessageCallback, null);

                lock (this.eventSyncObject)
                {
                    this.lanlezoEventQueueList.Clear();
                    this.lanlezoEventWorkerTimer.Start();
                }
            }
            else
            {
                // When offline, nothing is subscribed and the caller learns of it only through
                // this log entry.
                logger.ErrorFormat("VSG (" + this.clientProvider?.ToString() + ") is not online.");
            }
        }

        /// <summary>
        /// Unsubscribes with the stored id without checking IsConnected, then stops the flush timer
        /// and discards any batches still queued.
        /// </summary>
        public void UnsubscribeEvents()
        {
            this.CheckIfDisposed();
            logger.Info("Trying to unsubscribe to event messages from VSG (" + this.clientProvider?.ToString() + ").");
            this.clientProvider.UnSubscribeEventMessages(this.eventSubscriberId);

            // Stop and clear happen together under the lock. Anything a late message callback
            // queues after this waits until the next SubscribeEvents clears it.
            lock (this.eventSyncObject)
            {
                this.lanlezoEventWorkerTimer.Stop();
                this.lanlezoEventQueueList.Clear();
            }
        }

        /// <summary>
        /// Starts the connection handshake. The login reply goes to OnVsgConnect, and
        /// connectCallback travels as the state object through OnVsgConnect and OnGetSWVersion,
        /// which invoke it with the outcome. IsConnected is not checked here.
        /// </summary>
        public void VerifyLogin(Action<RcpCallResponse> connectCallback)
        {
            this.CheckIfDisposed();
            this.clientProvider.SendVsgGetLogging(this.OnVsgConnect, connectCallback);
        }

        /// <summary>
        /// When connected, the reply is parsed by GetVsgDeviceConfigCallback and delivered to
        /// callback. When offline, callback receives a ConnectionError response at once and no
        /// request is sent.
        /// </summary>
        public void GetVsgDeviceConfig(Action<RcpCallResponse> callback)
        {
            this.CheckIfDisposed();
            if (this.IsConnected)
            {
                logger.Info("Trying to get device configuration from VSG (" + this.clientProvider?.ToString() + ").");
                this.clientProvider.SendGetDeviceConfigRequest(this.GetVsgDeviceConfigCallback, callback);
            }
            else
            {
                callback?.Invoke(new RcpCallResponse()
                {
                    IsSuccess = false,
                    Status = RcpStatusCode.ConnectionError,
                    Message = "VSG (" + this.clientProvider?.ToString() + ") is not online."
                });
            }
        }

        /// <summary>
        /// deviceId defaults to 0 and goes to the provider unchanged. GetEventMappingConfigCallback
        /// parses the reply into an EventMappingConfig.
        /// </summary>
        public void GetEventMappingConfig(Action<RcpCallResponse> callback, ushort deviceId = 0)
        {
            this.CheckIfDisposed();
            if (this.IsConnected)
            {
                logger.Info("Trying to get event mapping configuration from VSG (" + this.clientProvider?.ToString() + ").");
                this.clientProvider.SendGetEventMappingConfigRequest(
                    this.GetEventMappingConfigCallback, deviceId, callback);
            }
            else
            {
                callback?.Invoke(new RcpCallResponse()
                {
                    IsSuccess = false,
                    Status = RcpStatusCode.ConnectionError,
                    Message = "VSG (" + this.clientProvider?.ToString() + ") is not online."
                });
            }
        }

        /// <summary>
        /// A null eventMapping throws before the connection check, so it raises an exception even
        /// when offline instead of reaching callback.
        /// </summary>
        public void SetEventMappingConfig(EventMappingConfig eventMapping, Action<RcpCallResponse> callback)
        {
            this.CheckIfDisposed();

            ArgumentGuard.VerifyNullObject(eventMapping, "eventMapping");

            if (this.IsConnected)
            {
                logger.Info("Trying to set event mapping configuration to VSG (" + this.clientProvider?.ToString() + ").");

                // Each tag writes itself into one shared output stream in the order GetTags
                // returns them, and the collected bytes become the request payload.
                var lstTags = eventMapping.GetTags();

                var payload = new RcpOutputStreamProxy();
                foreach (var tag in lstTags)
                {
                    tag.WriteOutputStream(payload);
                }

                this.clientProvider.SendSetEventMappingConfigRequest(this.SetEventMappingConfigCallback, payload.RcpPayload, callback);
            }
            else
            {
                callback?.Invoke(new RcpCallResponse()
                {
                    IsSuccess = false,
                    Status = RcpStatusCode.ConnectionError,
                    Message = "VSG (" + this.clientProvider?.ToString() + ") is not online."
                });
            }
        }

        /// <summary>
        /// Checks neither IsConnected nor the reply status here. When the provider is null no
        /// request is sent and callback never runs; GetCameraNameCallback calls it only for a
        /// successful reply.
        /// </summary>
        public void GetCameraName(Action<ushort, string> callback, ushort cameraId)
        {
            this.CheckIfDisposed();
            this.clientProvider?.SendGetCameraNameRequest(this.GetCameraNameCallback, cameraId, callback);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Handles the login reply. Success means an action other than Error and a status of 0, and
        /// it leads to the software version request, with obj passed along. On failure it
        /// disconnects and reports the header's action and status with IsSuccess false.
        /// </summary>
        internal void OnVsgConnect(object obj, RcpHeader hdr, RcpInputStream payload)
        {
            if (hdr.action != (byte)RcpAction.Error && hdr.status == 0)
            {
                logger.Info("Connected to VSG (" + this.clientProvider?.ToString() + ").");

                // obj is the caller's callback from VerifyLogin. On success it is not invoked here
                // but in OnGetSWVersion.
                this.clientProvider.SendGetSoftwareVersion(this.OnGetSWVersion, obj);
            }
            else
            {
                var action = (RcpAction)hdr.action;
                var status = (RcpStatusCode)hdr.status;

                // Disconnect also stops the connection timer and marks the disconnect as
                // requested, so no polling starts after a failed login.
                this.IsConnected = false;
                this.Disconnect();

                logger.Error(string.Format("Connection to VSG ({0}) failed. Action: {1}  ErrorCode: {2}.",
                    this.clientProvider?.ToString(), action, status));

                (obj as Action<RcpCallResponse>)?.Invoke(new RcpCallResponse()
                {
                    IsSuccess = IsConnected,
                    Action = action,
                    Status = status
                });
            }
        }

        /// <summary>
        /// Final step of the handshake. It parses the version from the reply, and only a version at
        /// least SupportedVsgVersion sets IsConnected and starts the five-second connection check.
        /// The response carries the parsed Version as Payload.
        /// </summary>
        internal void OnGetSWVersion(object obj, RcpHeader hdr, RcpInputStream payload)
        {
            var response = new RcpCallResponse() { Action = (RcpAction)hdr.action, Status = (RcpStatusCode)hdr.status };

            if (hdr.action != (byte)RcpAction.Error && hdr.status == 0)
            {
                var version = this.GetVersionFromPayload(payload);
                response.Payload = version;

                // Version compares component by component, so 7.10 counts as above 7.2 because 10
                // > 2. An empty payload gives 0.0, which fails against the default 7.2.
                if (version >= SupportedVsgVersion)
                {
                    this.IsConnected = true;
                    this.rcpClientConnectTimer.Start();

                    logger.Info(string.Format("Connected VSG ({0}) Version: {1}.", this.clientProvider?.ToString(), version));
                }
                else
                {
                    // Disconnect is not called on this path, so the provider stays open. The
                    // caller gets status InvalidVersion and a message naming both versions.
                    this.IsConnected = false;
                    response.Status = RcpStatusCode.InvalidVersion;
                    response.Message = string.Format("VSG ({0}) Version {1} is not supported, VSG version should be equal or higher than {2}.",
                        this.clientProvider?.ToString(), version, SupportedVsgVersion);
                    logger.Error(response.Message);
                }
            }
            else
            {
                var action = (RcpAction)hdr.action;
                var status = (RcpStatusCode)hdr.status;

                this.IsConnected = false;
                this.Disconnect();

                response.Message = string.Format("Connection to VSG ({0}) Failed. Action: {1}  ErrorCode: {2}.", this.clientProvider?.ToString(), action, status);
                logger.Error(response.Message);
            }

            // Overwrites IsSuccess, so it is true only when the version check passed.
            response.IsSuccess = IsConnected;
            (obj as Action<RcpCallResponse>)?.Invoke(response);
        }

        /// <summary>
        /// Reads one string from the payload. An empty payload, or a string not exactly eight
        /// characters long, gives Version 0.0.
        /// </summary>
        private Version GetVersionFromPayload(RcpInputStream payload)
        {
            if (payload.available() > 0)
            {
                var version = payload.readString();

                if (version.Length == 8)
                {
                    var chars = version.ToCharArray();

                    // Characters are regrouped: major from positions 3, 0 and 1, minor from 4 and
                    // 5, maintenance from 6 and 7, and the Version is built as
                    // minor.maintenance.major. For "01020304" this gives major "201", minor "03",
                    // maintenance "04" and Version 3.4.201; position 2 is not used.
                    string major = string.Format("{0}{1}{2}", chars[3], chars[0], chars[1]);
                    string minor = string.Format("{0}{1}", chars[4], chars[5]);
                    string maintenance = string.Format("{0}{1}", chars[6], chars[7]);

                    return new Version(minor + "." + maintenance + "." + major);
                }
            }

            return new Version();
        }

        /// <summary>
        /// Payload is an empty VcsStreamingGatewayDeviceConfig in every case, so a failed reply
        /// still hands the caller a non-null but unfilled object. IsSuccess stays false unless the
        /// status is 0.
        /// </summary>
        internal void GetVsgDeviceConfigCallback(object obj, RcpHeader hdr, RcpInputStream payload)
        {
            var response = new RcpCallResponse()
            {
                Action = (RcpAction)hdr.action,
                Status = (RcpStatusCode)hdr.status
            };

            var configuration = new VcsStreamingGatewayDeviceConfig();
            response.Payload = configuration;
            // Only the status is checked here, not the Error action the login handlers test.
            if (hdr.status == 0)
            {
                logger.Info("Device configuration is received from VSG (" + this.clientProvider?.ToString() + ").");

                response.IsSuccess = true;
                var payloadWrapper = new RcpInputStreamProxy(payload);
                configuration.Assign(payloadWrapper);

                // A null AssignSuccess counts as success. Only an explicit false turns IsSuccess
                // off and adds ErrorMessage to the message.
                if (configuration.AssignSuccess.HasValue)
                {
                    if (!configuration.AssignSuccess.Value)
                    {
                        response.IsSuccess = false;
                        response.Message = "Device configuration payload parse failed.\nError:\n " + configuration.ErrorMessage;
                        logger.Error(response.Message);
                    }
                }
            }
            else
            {
                response.Message = string.Format("Failed to receive device configuration from VSG ({0}). Action: {1}  ErrorCode: {2}.",
                    this.clientProvider?.ToString(), response.Action, response.Status);
                logger.Error(response.Message);
            }

            (obj as Action<RcpCallResponse>)?.Invoke(response);
        }

        /// <summary>
        /// On status 0, reads consecutive TagNodes and wraps them in an EventMappingConfig as
        /// Payload. An RcpProxyException from parsing or construction becomes a failed response
        /// with a null Payload and the exception's message; other exception types leave this
        /// callback uncaught.
        /// </summary>
        internal void GetEventMappingConfigCallback(object obj, RcpHeader hdr, RcpInputStream payload)
        {
            var response = new RcpCallResponse()
            {
                Action = (RcpAction)hdr.action,
                Status = (RcpStatusCode)hdr.status
            };

            if (hdr.status == 0)
            {
                logger.Info("Event mapping configuration is received from VSG (" + this.clientProvider?.ToString() + ").");

                var payloadWrapper = new RcpInputStreamProxy(payload);
                var lstTags = new System.Collections.Generic.List<TagNode>();

                try
                {
                    // Each TagNode constructor consumes its bytes from payloadWrapper. Reading
                    // stops once four or fewer bytes remain, and those bytes are left unread.
                    while (payloadWrapper.Available() > 4)
                    {
                        var tag = new TagNode(payloadWrapper);
                        lstTags.Add(tag);
                    }

                    var eventMapping = new EventMappingConfig(lstTags);

                    response.Payload = eventMapping;
                    response.IsSuccess = true;
                }
                catch (RcpProxyException ex)
                {
                    response.IsSuccess = false;
                    response.Payload = null;
                    response.Message = ex.Message;
                    logger.Error(ex.Message, ex);
                }
            }
            else
            {
                response.Message = string.Format("Failed to receive event mapping configuration from VSG ({0}). Action: {1}  ErrorCode: {2}.",
                    this.clientProvider?.ToString(), response.Action, response.Status);
                logger.Error(response.Message);
            }

            (obj as Action<RcpCallResponse>)?.Invoke(response);
        }

        /// <summary>
        /// IsSuccess depends only on status 0; the reply payload is ignored.
        /// </summary>
        internal void SetEventMappingConfigCallback(object obj, RcpHeader hdr, RcpInputStream payload)
        {
            var response = new RcpCallResponse()
            {
                Action = (RcpAction)hdr.action,
                Status = (RcpStatusCode)hdr.status,
                IsSuccess = hdr.status == 0
            };

            if (!response.IsSuccess)
            {
                response.Message = string.Format("Setting event mapping configuration to VSG ({0}) failed. Action: {1}  ErrorCode: {2}.",
                    this.clientProvider?.ToString(), response.Action, response.Status);
                logger.Error(response.Message);
            }

            (obj as Action<RcpCallResponse>)?.Invoke(response);
        }

        /// <summary>
        /// Handles pushed messages registered by SubscribeEvents. hdr.num is the 1-based line
        /// number, so index is num minus one; num 0 gives -1, which every parser rejects as out of
        /// range. The opcode selects the parser, which compares with the stored state, records only
        /// changes and updates the state. Unknown opcodes produce nothing.
        /// </summary>
        internal void GetRcpMessageCallback(object obj, RcpHeader hdr, RcpInputStream payload)
        {
            DeviceType deviceType = DeviceType.Unknown;
            System.Collections.Generic.List<RcpEvent> lstRcpEvents = new System.Collections.Generic.List<RcpEvent>();
            var index = hdr.num - 1;
            var payloadWrapper = new RcpInputStreamProxy(payload);
            switch ((Opcodes)hdr.opCode)
            {
                case Opcodes.GetViprocAlarm:
                    {
                        deviceType = DeviceType.Video;
                        this.ParseViProcAlarmEventPayload(payloadWrapper, lstRcpEvents, index);
                    }
                    break;
                case Opcodes.GetAuprocAlarm:
                    {
                        deviceType = DeviceType.Audio;
                        this.ParseAuprocAlarmEventPayload(payloadWrapper, lstRcpEvents, index);
                    }
                    break;
                case Opcodes.GetInputPinState:
                    {
                        deviceType = DeviceType.Input;
                        this.ParseInputPinStateEventPayload(payloadWrapper, lstRcpEvents, index);
                    }
                    break;
                case Opcodes.GetRelayOutputState:
                    {
                        deviceType = DeviceType.Relay;
                        this.ParseRelayOutputStateEventPayload(payloadWrapper, lstRcpEvents, index);
                    }
                    break;
                default:
                    break;
            }

            // Messages that change nothing are dropped, so repeating the same state never reaches
            // subscribers.
            if (lstRcpEvents.Any())
            {
                // LineId goes back to the 1-based number, and the timestamp is the local time of
                // receipt.
                var deviceEvent = new RcpEventArgs()
                {
                    DateTime = DateTime.Now,
                    DeviceType = deviceType,
                    LineId = index + 1,
                    Events = lstRcpEvents
                };

                // Locked because the flush timer takes and clears the list on another thread.
                lock (this.eventSyncObject)
                {
                    this.lanlezoEventQueueList.Add(deviceEvent);
                }
            }
        }

        /// <summary>
        /// hdr.num is used as the camera id. The name is read as a wide string and passed to the
        /// caller's Action&lt;ushort, string&gt; only on status 0, so a failed lookup gives no
        /// callback, just the debug log entry.
        /// </summary>
        internal void GetCameraNameCallback(object obj, RcpHeader hdr, RcpInputStream payload)
        {
            var cameraId = hdr.num;
            logger.Debug("Camera name response received " + cameraId.ToString());
            if (hdr.status == 0)
            {
                var cameraName = payload.readWString();

                (obj as Action<ushort, string>)?.Invoke(cameraId, cameraName);
            }
        }

        /// <summary>
        /// Check if object is disposed
        /// </summary>
        /// <param name="callerMemberName">memberName</param>
        private void CheckIfDisposed([CallerMemberName]string callerMemberName = null)
        {
            // CallerMemberName fills in the calling method's name, so the message names the method
            // that was used after Dispose.
            if (this.isDisposed)
            {
                throw new RcpProxyException("Method '" + callerMemberName + "' called on disposed object.");
            }
        }

        /// <summary>
        /// Connect verifier elapsed.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">elapsed param</param>
        private void OnRcpClientConnectTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The timer stops itself first and is restarted only by the reply lambda. The next
            // check is therefore five seconds after a reply, and polling stops if no reply comes.
            this.rcpClientConnectTimer.Stop();

            // After Disconnect the tick returns without polling or restarting, which ends the
            // cycle.
            if (this.isDisconnectRequested)
            {
                return;
            }

            if (this.clientProvider != null)
            {
                this.clientProvider.SendGetSoftwareVersion((obj, hdr, payload) =>
                {
                    // A reply that arrives after Dispose is ignored, and the disposed timer is not
                    // restarted.
                    if (this.isDisposed)
                    {
                        return;
                    }

                    // Restarted on every reply, success or failure, so polling continues as long
                    // as the device answers.
                    this.rcpClientConnectTimer.Start();
                    var status = (RcpStatusCode)hdr.status;

                    // The reply status decides the state: connected with a failure goes offline,
                    // offline with success goes online, and offline with a failure raises the
                    // event again on every poll. Connected with success raises nothing.
                    if (IsConnected && status != RcpStatusCode.Success)
                    {
                        this.IsConnected = false;
                        this.ConnectionStateChanged?.Invoke(this, new ConnectionStateChangeArgs()
                        {
                            IsOnline = IsConnected,
                            Status = status
                        });
                    }
                    else if (!IsConnected && status == RcpStatusCode.Success)
                    {
                        this.IsConnected = true;
                        this.ConnectionStateChanged?.Invoke(this, new ConnectionStateChangeArgs()
                        {
                            IsOnline = IsConnected,
                            Status = status
                        });
                    }
                    else if (!IsConnected && status != RcpStatusCode.Success)
                    {
                        this.IsConnected = false;
                        this.ConnectionStateChanged?.Invoke(this, new ConnectionStateChangeArgs()
                        {
                            IsOnline = IsConnected,
                            Status = status
                        });
                    }
                }, null);
            }
        }

        /// <summary>
        /// Stops the timer, takes the queued batches under the lock, raises LanlezoEventReceived
        /// outside the lock, and restarts the timer unless disposed. Ticks never overlap, and a
        /// slow handler delays the next flush without blocking the message callback.
        /// </summary>
        private void OnLanlezoEventWorkerTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.lanlezoEventWorkerTimer.Stop();

            System.Collections.Generic.IEnumerable<RcpEventArgs> lanlezoEventQueue = null;

            lock (this.eventSyncObject)
            {
                // When nothing is queued no event is raised, so subscribers never receive an empty
                // batch.
                if (lanlezoEventQueueList.Any())
                {
                    // The array is a copy, so clearing the list afterwards does not change what
                    // subscribers receive.
                    lanlezoEventQueue = this.lanlezoEventQueueList.ToArray();
                    this.lanlezoEventQueueList.Clear();
                }
            }

            if (lanlezoEventQueue != null)
            {
                //process the event  
                this.LanlezoEventReceived?.Invoke(this, lanlezoEventQueue);
            }

            if (!this.isDisposed)
            {
                this.lanlezoEventWorkerTimer.Start();
            }
        }

        /// <summary>
        /// Tracks bit 0x00040000 of the audio alarm value per line and reports FreqEntire when it
        /// flips. Example: stored 0 and new 0x00040001 gives FreqEntire On, and a later 0x00000001
        /// gives Off. The whole value is stored each time.
        /// </summary>
        private void ParseAuprocAlarmEventPayload(RcpInputStreamProxy payload,
             System.Collections.Generic.List<RcpEvent> lstRcpEvents, int index)
        {
            // Line numbers outside 1 to 32 are logged at debug level and nothing is read from the
            // payload.
            if (index < 0 || index >= this.currentAudioAlarms.Length)
            {
                logger.Debug(string.Format("Audio alarm line {0} is out of range.", index + 1));
                return;
            }

            var data = payload.ReadULong();

            const uint soundFrequencyBefore = 0x00040000;
            bool oldValue = ((this.currentAudioAlarms[index] & soundFrequencyBefore) != 0);
            bool newValue = ((data & soundFrequencyBefore) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.FreqEntire,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            this.currentAudioAlarms[index] = data;
        }

        /// <summary>
        /// Any change of the input byte raises InputState. The state is On only when the new byte
        /// is exactly 1, so a change from 0 to 2 reports Off.
        /// </summary>
        private void ParseInputPinStateEventPayload(RcpInputStreamProxy payload,
             System.Collections.Generic.List<RcpEvent> lstRcpEvents, int index)
        {
            // Valid lines are 1 to 255; others read nothing.
            if (index < 0 || index >= this.currentInputState.Length)
            {
                logger.Debug(string.Format("Input line {0} is out of range.", index + 1));
                return;
            }

            byte data = payload.ReadOctet();

            if (this.currentInputState[index] != data)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.InputState,
                    State = data == 0x01 ? EventState.On : EventState.Off
                });
            }

            this.currentInputState[index] = data;
        }

        /// <summary>
        /// Same comparison as the input pins, applied to relay bytes and reported as RelayState.
        /// </summary>
        private void ParseRelayOutputStateEventPayload(RcpInputStreamProxy payload,
                    System.Collections.Generic.List<RcpEvent> lstRcpEvents, int index)
        {
            if (index < 0 || index >= this.currentRelayState.Length)
            {
                logger.Debug(string.Format("Relay line {0} is out of range.", index + 1));
                return;
            }

            byte data = payload.ReadOctet();

            if (this.currentRelayState[index] != data)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.RelayState,
                    State = data == 0x01 ? EventState.On : EventState.Off
                });
            }

            this.currentRelayState[index] = data;
        }

        /// <summary>
        /// Reads two 16-bit words: the alarm word, then the IVA detector bitmask. Nine named bits
        /// of the alarm word are compared one by one with the stored word, and each flip adds an
        /// event in the order below, so one message can produce several events.
        /// </summary>
        private void ParseViProcAlarmEventPayload(RcpInputStreamProxy payload,
            System.Collections.Generic.List<RcpEvent> lstRcpEvents, int index)
        {
            // Both arrays are checked; an out-of-range line reads neither word.
            if (index < 0 || index >= this.currentVideoAlarms.Length || index >= this.currentVideoDetectors.Length)
            {
                logger.Debug(string.Format("Video line {0} is out of range.", index + 1));
                return;
            }

            var l_AlarmData = payload.ReadUShort();
            var l_DetectorArray = payload.ReadUShort();

            // Example: stored 0x8000 and new 0x4000 gives MotionDetected Off, then
            // GlobalSceneChange On.
            const ushort motionDetected = 0x8000;
            bool oldValue = ((this.currentVideoAlarms[index] & motionDetected) != 0);
            bool newValue = ((l_AlarmData & motionDetected) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.MotionDetected,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            const ushort globalSceneChange = 0x4000;
            oldValue = ((this.currentVideoAlarms[index] & globalSceneChange) != 0);
            newValue = ((l_AlarmData & globalSceneChange) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.GlobalSceneChange,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            const ushort tooBright = 0x2000;
            oldValue = ((this.currentVideoAlarms[index] & tooBright) != 0);
            newValue = ((l_AlarmData & tooBright) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.TooBright,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            const ushort tooDark = 0x1000;
            oldValue = ((this.currentVideoAlarms[index] & tooDark) != 0);
            newValue = ((l_AlarmData & tooDark) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.TooDark,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            const ushort tooBlurry = 0x0400;
            oldValue = ((this.currentVideoAlarms[index] & tooBlurry) != 0);
            newValue = ((l_AlarmData & tooBlurry) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.TooBlurry,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            const ushort signalLoss = 0x0200;
            oldValue = ((this.currentVideoAlarms[index] & signalLoss) != 0);
            newValue = ((l_AlarmData & signalLoss) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.SignalLoss,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            const ushort referenceCheckFailed = 0x0100;
            oldValue = ((this.currentVideoAlarms[index] & referenceCheckFailed) != 0);
            newValue = ((l_AlarmData & referenceCheckFailed) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.ReferenceCheckFailed,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            const ushort flameDetected = 0x0040;
            oldValue = ((this.currentVideoAlarms[index] & flameDetected) != 0);
            newValue = ((l_AlarmData & flameDetected) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.FlameDetected,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            const ushort smokeDetected = 0x0020;
            oldValue = ((this.currentVideoAlarms[index] & smokeDetected) != 0);
            newValue = ((l_AlarmData & smokeDetected) != 0);
            if (newValue != oldValue)
            {
                lstRcpEvents.Add(new RcpEvent()
                {
                    Id = LanlezoEventId.SmokeDetected,
                    State = newValue ? EventState.On : EventState.Off
                });
            }

            // The word is stored in full, so changes in untested bits such as 0x0800 are
            // remembered but never reported.
            this.currentVideoAlarms[index] = l_AlarmData;

            // Bit n of the detector mask maps to IVA n+1. Example: stored 0x0001 and new 0x0004
            // gives IVA1 Off, then IVA3 On.
            for (ushort nIVANo = 0; nIVANo < 16; nIVANo++)
            {
                bool bOldValue = ((this.currentVideoDetectors[index] & (1 << nIVANo)) != 0);
                bool bNewValue = ((l_DetectorArray & (1 << nIVANo)) != 0);
                if (bNewValue != bOldValue)
                {
                    switch (nIVANo)
                    {
                        case 0:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA1,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 1:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA2,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 2:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA3,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 3:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA4,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 4:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA5,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 5:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA6,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 6:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA7,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 7:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA8,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 8:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA9,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 9:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA10,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 10:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA11,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 11:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA12,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 12:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA13,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 13:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA14,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 14:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA15,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        case 15:
                            lstRcpEvents.Add(new RcpEvent()
                            {
                                Id = LanlezoEventId.IVA16,
                                State = (bNewValue ? EventState.On : EventState.Off)
                            });
                            break;
                        default:
                            break;
                    }
                }
            }

            // Saved only after the loop, so every bit is compared with the previous message.
            this.currentVideoDetectors[index] = l_DetectorArray;
        }

        /// <summary>
        /// Parses a tag stream and reads its EventType and EventSubtype tags as bytes. Generic
        /// events go on to ParseGenericEventPayload with their GenericEventData tag, System events
        /// add nothing, and other types are logged. An RcpProxyException is logged and not
        /// rethrown.
        /// </summary>
        private void ParsePeakEventPayload(RcpInputStreamProxy payload, System.Collections.Generic.List<RcpEvent> lstRcpEvents)
        {
            try
            {
                var lstTags = new System.Collections.Generic.List<TagNode>();
                // Loops while at least four bytes remain, and each TagNode consumes its own bytes.
                while (payload.Available() >= 4)
                {
                    var tag = new TagNode(payload);
                    lstTags.Add(tag);
                }

                if (lstTags.Any())
                {
                    var eventType = (PeakEventType)lstTags
                        .GetUniqueAndMandatoryTag(ConfigTag.EventType)
                        .ValueAsByte();
                    var eventSubType = lstTags.GetUniqueAndMandatoryTag(ConfigTag.EventSubtype).ValueAsByte();

                    switch (eventType)
                    {
                        case PeakEventType.System:
                            break;
                        case PeakEventType.Generic:
                            var genericEventTag = lstTags.GetUniqueAndMandatoryTag(ConfigTag.GenericEventData);
                            this.ParseGenericEventPayload(genericEventTag, lstRcpEvents, eventSubType);
                            break;
                        default:
                            logger.Debug(string.Format("Peak event type '{0}' not supported.", eventType));
                            break;
                    }
                }
            }
            catch (RcpProxyException ex)
            {
                logger.Error("Error while parsing generic event payload.", ex);
            }
        }

        /// <summary>
        /// Subtypes 1 to 3 map to GenericEvent1 to GenericEvent3; any other subtype returns without
        /// adding anything. The data tag's subtags are parsed into GenericEventData.
        /// </summary>
        private void ParseGenericEventPayload(TagNode eventDataTag, System.Collections.Generic.List<RcpEvent> lstRcpEvents, byte eventSubType)
        {
            LanlezoEventId genericEventType;
            switch (eventSubType)
            {
                case 1:
                    genericEventType = LanlezoEventId.GenericEvent1;
                    break;
                case 2:
                    genericEventType = LanlezoEventId.GenericEvent2;
                    break;
                case 3:
                    genericEventType = LanlezoEventId.GenericEvent3;
                    break;
                default:
                    return;
            }

            var eventData = new GenericEventData(eventDataTag.SubTags);

            if (!string.IsNullOrWhiteSpace(eventData.TopicName))
            {
                // The data becomes a flat list of name-value pairs: TopicName first, then Sources,
                // Keys and Data in that order. The event is always On.
                var rcpEventData = new System.Collections.Generic.List<Tuple<string, string>>();
                rcpEventData.Add(new Tuple<string, string>("TopicName", eventData.TopicName));
                rcpEventData.AddRange(eventData.Sources);
                rcpEventData.AddRange(eventData.Keys);
                rcpEventData.AddRange(eventData.Data);

                // Only raise events that have a topic name.
                lstRcpEvents.Add(new RcpEvent
                {
                    Id = genericEventType,
                    State = EventState.On,
                    Data = rcpEventData
                });
            }
        }
        #endregion
    }
}
