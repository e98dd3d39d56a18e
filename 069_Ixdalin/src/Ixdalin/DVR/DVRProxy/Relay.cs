/*
 * Represents one relay output of a DVR. Its status comes from the RelayInfo that arrives through
 * OnSubDeviceInfo. A change in status or time stamp notifies SubDeviceBase listeners and each
 * registered IRelayEventSink. SwitchOn and SwitchOff open a fresh RelayService client for each
 * call, while the IRelayAsync versions queue those same calls on a private BackgroundThread.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;

using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;
namespace Ixdalin.DVR.DVRProxy
{
    internal class Relay : SubDeviceBase, Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IRelay, Ixdalin.VideoSDKs.DVR.DVRProxy.Core.ISubDevice, IRelayAsync
    {
        private BackgroundThread backgroundThread = new BackgroundThread();
        private readonly TimeSpan expirationTimeSpan = TimeSpan.FromTicks(10000);
        private SyncList<Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IRelayEventSink> stateEvent = new SyncList<Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IRelayEventSink>();

        internal Relay(DVRProxy dvrProxy, Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo) : 
            base(dvrProxy, subDeviceInfo)
        {
        }

        #region ISubDevice Members

        /// <summary>
        /// gets or privately sets the subdevice info
        /// </summary>
        public Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RelayInfo RelayInfo
        {
            // The cast throws InvalidCastException if the stored SubDeviceInfo is not a RelayInfo.
            get { return (Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RelayInfo)this.SubDeviceInfo; }
            private set
            {
                // The old value is read before the field is replaced, so the comparison below can
                // see both.
                Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RelayInfo oldRelayInfo =
                    (Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RelayInfo)this.SubDeviceInfo;
                this.subDeviceInfo = value;
                // Sinks are called only on a change, synchronously on the thread that delivered
                // the new info, each receiving the status converted from the new RelayInfo.
                if (oldRelayInfo.Status != this.RelayInfo.Status || oldRelayInfo.TimeStamp != this.timestamp)
                {
                    this.NotifySubDeviceChanged();
                    foreach (Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IRelayEventSink eventSink in this.stateEvent)
                    {
                        eventSink.StatusChanged(this, this.status);
                    }
                }
            }
        }

        /// <summary>
        /// used by DVR object to update SuDeviceInfo object
        /// </summary>
        public override void OnSubDeviceInfo(Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.SubDeviceInfo subDeviceInfo)
        {
            // The argument must be a RelayInfo; the cast throws otherwise.
            this.RelayInfo = (Ixdalin.VideoSDKs.DVR.DVRService.DataContracts.RelayInfo)subDeviceInfo;
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            // Milliseconds are appended separately because the default DateTime text stops at
            // seconds.
            return String.Format("{0}: {1} {2}.{3}",base.ToString(), this.status, this.timestamp, this.timestamp.Millisecond);
        }
        #endregion

        #region IRelay Members

        public void AddEventSink(Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IRelayEventSink value)
        {
            this.stateEvent.Add(value);
        }

        public void RemoveEventSink(Ixdalin.VideoSDKs.DVR.DVRProxy.Live.IRelayEventSink value)
        {
            this.stateEvent.Remove(value);
        }

        public Ixdalin.VideoSDKs.DVR.DVRProxy.Live.RelayStatus status
        {
            get
            {
                return Converter.Convert(this.RelayInfo.Status);
            }
        }

        public void SwitchOff()
        {
            // Each call gets its own client, which is opened, used once and closed. On any failure
            // the client is aborted and the exception rethrown, so no connection outlives the
            // call.
            RelayServiceClient client = this.CreateRelayServiceClient();
            try
            {
                client.Open();
                client.SwitchOff(this.DVRProxy.ConnectionMgr.UserCredentials, this.Id);
                client.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                client.Abort();
                throw ex;
            }
        }

        public void SwitchOn()
        {
            RelayServiceClient client = this.CreateRelayServiceClient();
            try
            {
                client.Open();
                client.SwitchOn(this.DVRProxy.ConnectionMgr.UserCredentials, this.Id);
                client.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                client.Abort();
                throw ex;
            }
        }

        #endregion

        private RelayServiceClient CreateRelayServiceClient()
        {
            EndpointAddress endpointAddress = new EndpointAddress(this.DVRProxy.ConnectionMgr.Uri + "/RelayService");
            return new RelayServiceClient(this.DVRProxy.ConnectionMgr.Binding, endpointAddress);
        }

        #region IRelayAsync Members

        void IRelayAsync.SwitchOff()
        {
            // The boolean state selects the action in _Switch: false switches off and true
            // switches on. Both are queued at low priority with the one-millisecond expiration.
            backgroundThread.Insert(new BackgroundTask(_Switch, false, false, expirationTimeSpan));
        }

        private void _Switch(object state)
        {
            if ((bool)state)
            {
                this.SwitchOn();
            }
            else
            {
                this.SwitchOff();
            }
        }

        void IRelayAsync.SwitchOn()
        {
            backgroundThread.Insert(new BackgroundTask(_Switch, true, false, expirationTimeSpan));
        }

        #endregion
    }
}
