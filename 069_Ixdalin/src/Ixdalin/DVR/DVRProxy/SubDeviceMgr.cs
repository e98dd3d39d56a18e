/*
 * Extends ConnectionMgr to keep a Guid-keyed table of sub-device proxies (alarm inputs, audio
 * inputs, relays and video inputs) built from the DVRInfo received on connect, and routes incoming
 * DVR events to them. Live stream subscriptions live in a separate table. Each change queues
 * SubscribeLiveStreams on a background thread, which sends the whole current request set over the
 * worker channel. A configuration change notifies subscribers, then clears both tables and
 * reconnects so the sub-devices are rebuilt; any connection state other than connected also clears
 * them. syncRoot guards the sub-device table, while liveStreamRequests is locked on itself.
 */
using Ixdalin.VideoSDKs;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using System.ServiceModel.Channels;
using System;
using System.Collections.Generic;
using SubDeviceType = Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceType;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    class SubDeviceMgr : ConnectionMgr
    {
        private ISystemInfo systemInfo;
        /// <summary>
        /// Refilled on every OnConnected and emptied by Clear; readers get copies or single lookups
        /// taken under syncRoot.
        /// </summary>
        private Dictionary <Guid, ISubDevice> subDevices = new Dictionary<Guid,ISubDevice>();
        /// <summary>
        /// Backing delegate for ConfigurationChangedEvent; it is changed without a lock through
        /// CompareExchange loops.
        /// </summary>
        private EventHandler ConfigurationChangedHandler;
        private object syncRoot = new object();
        /// <summary>
        /// Desired subscription per sub-device id; the full set is resent after each change, not
        /// just the difference.
        /// </summary>
        private Dictionary<Guid, LiveStreamRequest> liveStreamRequests = new Dictionary<Guid,LiveStreamRequest>();
        private BackgroundThread backgroundThread = new BackgroundThread(1);

        internal SubDeviceMgr(
            DVRProxy dvrProxy,
            UserCredentials userCredentials, 
            Binding binding, 
            String Uri)
            : base(dvrProxy, userCredentials, binding, Uri)
        {
        }

        /// <summary>
        /// An existing entry gets its KeyFramesOnly updated on subscribe and is removed on
        /// unsubscribe; a new id is added only on subscribe. For example, unsubscribing an unknown
        /// id changes nothing, yet the set is still queued for sending.
        /// </summary>
        public void SubscribeLiveStream(Guid id, bool subscribe, bool keyFramesOnly)
        {
            LiveStreamRequest request;
            lock (liveStreamRequests)
            {
                if (liveStreamRequests.TryGetValue(id, out request))
                {
                    if (subscribe)
                    {
                        request.KeyFramesOnly = keyFramesOnly;
                    }
                    else
                    {
                        liveStreamRequests.Remove(id);
                    }
                }
                else if (subscribe)
                {
                    request = new LiveStreamRequest();
                    request.SubDeviceId = id;
                    request.KeyFramesOnly = keyFramesOnly;
                    liveStreamRequests[id] = request;
                }
                backgroundThread.Insert(SubscribeLiveStreams, this, false);
            }
        }

        /// <summary>
        /// Runs on backgroundThread and does nothing when there is no worker thread or channel yet.
        /// The requests are copied under their lock so the remote call is made without holding it,
        /// and the call itself is serialized on the worker thread object. Errors are only traced;
        /// the set is sent again on the next SubscribeLiveStream call.
        /// </summary>
        private void SubscribeLiveStreams(object state)
        {
            // The inherited thread field is read once into a local so it cannot change between the
            // null check and its use.
            WorkerThreadWCF<DVRClient> workerThread = thread;
            if (workerThread != null)
            {
                DVRClient channel = workerThread.Channel;
                if (channel != null)
                {
                    try
                    {
                        LiveStreamRequest[] requests;
                        lock (liveStreamRequests)
                        {
                            requests = new LiveStreamRequest[liveStreamRequests.Count];
                            liveStreamRequests.Values.CopyTo(requests, 0);
                        }
                        lock (workerThread)
                        {
                            channel.SubscribeLiveStreams(requests);
                        }
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine(e);
                    }
                }
            }
        }

        public event EventHandler ConfigurationChangedEvent
        {
            // Reads the current delegate, combines it with value and installs the result only if
            // the field still holds what was read; if another thread changed it meanwhile, the
            // loop retries with the newer value.
            add
            {
                EventHandler current, expected;
                current = ConfigurationChangedHandler;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange(ref ConfigurationChangedHandler, (EventHandler)Delegate.Combine(expected, value), expected);
                } while (expected != current);
            }
            remove
            {
                EventHandler current, expected;
                current = ConfigurationChangedHandler;
                do
                {
                    expected = current;
                    current = System.Threading.Interlocked.CompareExchange(ref ConfigurationChangedHandler, (EventHandler)Delegate.Remove(expected, value), expected);
                } while (expected != current);

            }
        } 

        /// <summary>
        /// Returns a snapshot array; later additions or a Clear do not affect an array already
        /// handed out.
        /// </summary>
        public ISubDevice[] SubDevices
        {
            get
            {
                lock (syncRoot)
                {
                    ISubDevice[] result = new ISubDevice[subDevices.Count];
                    subDevices.Values.CopyTo(result, 0);
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing, which the event routing below relies
        /// on.
        /// </summary>
        public ISubDevice this[System.Guid Id]
        {
            get
            {
                ISubDevice subDevice;
                lock (syncRoot)
                {
                    subDevices.TryGetValue(Id, out subDevice);
                }
                return subDevice;
            }
        }

        public ISystemInfo SystemInfo
        {
            get { return this.systemInfo; }
            private set { systemInfo = value; }
        }

        /// <summary>
        /// Any state other than connected drops all sub-devices and live stream requests.
        /// </summary>
        protected override void OnConnectionState(ConnectionState state)
        {
            if (state != ConnectionState.ConnectionState_Connected)
            {
                Clear();
            }
        }

        /// <summary>
        /// SystemInfo is replaced on every connect with the version the DVR reports. Sub-device
        /// types other than the four handled are skipped and never enter the table.
        /// </summary>
        protected override void OnConnected(DVRInfo dvrInfo)
        {
            this.SystemInfo = new SystemInfo(DVRProxy, dvrInfo.Version);
            lock (syncRoot)
            {
                subDevices.Clear();
                foreach (var subDeviceInfo in dvrInfo.SubDevices)
                {
                    ISubDevice subDevice = null;
                    switch (subDeviceInfo.DeviceType)
                    {
                        case SubDeviceType.AlarmInput:
                            subDevice = new AlarmInput(DVRProxy, subDeviceInfo);
                            break;
                        case SubDeviceType.AudioInput:
                            subDevice = new AudioInput(DVRProxy, subDeviceInfo);
                            break;
                        case SubDeviceType.Relay:
                                subDevice = new Relay(DVRProxy, subDeviceInfo);
                            break;
                        case SubDeviceType.VideoInput:
                            subDevice = new VideoInput(DVRProxy, subDeviceInfo);
                            break;
                        default:
                            break;
                    }
                    if (subDevice != null)
                    {
                        subDevices[subDeviceInfo.Id] = subDevice;
                    }
                }
            }
        }

        protected override void OnProcessEvents(DVREvents dvrEvents)
        {
            if (dvrEvents.ConfigurationChanged)
            {
                // Copied to a local so a concurrent unsubscribe cannot null the field between the
                // check and the call.
                EventHandler configurationChangedHandler = ConfigurationChangedHandler;
                if (configurationChangedHandler != null)
                {
                    configurationChangedHandler(this, EventArgs.Empty);
                }
                // configuration of the DVR has changed: disconnect to force updating the subdevice entries
                System.Threading.Thread.Sleep(1000);
                // Handlers run before the table is cleared, so they still see the old sub-devices;
                // sub-device and live stream events in this batch are not processed.
                Clear();
                Connect();
            }
            else
            {
                if (dvrEvents.SubDeviceEvents != null)
                {
                    foreach (SubDeviceEvents subDeviceEvents in dvrEvents.SubDeviceEvents)
                    {
                        // Each event carries fresh SubDeviceInfo that replaces the stored info of
                        // the matching sub-device; a buffer overflow is only traced, once per
                        // event in that group.
                        foreach (SubDeviceInfo eventData in subDeviceEvents.Events)
                        {
                            if (subDeviceEvents.BufferOverflow)
                            {
                                System.Diagnostics.Trace.WriteLine(eventData.Name + ": event buffer overflow");
                            }
                            // Unknown ids come back null from the indexer and are skipped; a
                            // registered sub-device must implement ISubDeviceEx for the cast.
                            ISubDeviceEx subDevice = (ISubDeviceEx)this[eventData.Id];
                            if (subDevice != null)
                            {
                                subDevice.SubDeviceInfo = eventData;
                            }
                        }
                    }
                }
                if (dvrEvents.LiveStreamEvents != null)
                {
                    foreach (var streamEvent in dvrEvents.LiveStreamEvents)
                    {
                        // Media items for ids not in the table are dropped; a registered target
                        // must implement ILiveStreamEx.
                        ILiveStreamEx liveStream = (ILiveStreamEx)this[streamEvent.SubDeviceId];
                        if (liveStream != null)
                        {
                            liveStream.OnLiveStream(streamEvent.MediaItems);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detaches each sub-device by setting its DVRProxy to null before emptying the table. Live
        /// stream requests are cleared too, so they must be subscribed again after a reconnect.
        /// </summary>
        private void Clear()
        {
            lock (syncRoot)
            {
                foreach (ISubDeviceEx subDevice in subDevices.Values)
                {
                    subDevice.DVRProxy = null;
                }
                subDevices.Clear();
            }
            lock (liveStreamRequests)
            {
                liveStreamRequests.Clear();
            }
        }
    }
}
