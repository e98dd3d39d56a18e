/*
 * Opens a WCF client connection to a DVR service from a URI and user credentials. It exposes sub
 * devices, system info and the connection through the SubDeviceMgr it owns. The constructor fills
 * in a missing client name and host, picks a binding from the URI scheme, and passes binding,
 * credentials and the original URI string to SubDeviceMgr. Configuration change events from the
 * manager are relayed to every registered IDVRProxyEventSink with this proxy as the argument.
 * Dispose releases the manager.
 */
namespace Ixdalin.DVR.DVRProxy
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Playback;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Live;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.DataContracts;
    using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
   
    public class DVRProxy : IDVRProxy
    {
        /// <summary>
        /// Limit of 100,000,000 bytes, used both as the largest accepted message and the largest
        /// array the reader accepts, so large media payloads are not rejected by the much smaller
        /// WCF default quotas.
        /// </summary>
        private const int maxMessageSize = 100000000;

        // dvr state
        private SubDeviceMgr subDeviceMgr;     
        // event sinks
        private SyncList<IDVRProxyEventSink> configurationChangedEvent = new SyncList<IDVRProxyEventSink>();

        /// <summary>
        /// Changes the caller's credentials object: an empty ClientInfo becomes the current process
        /// name and an empty ClientHost becomes the machine name, while values already set are
        /// kept. A null credentials object or uri throws when first used here.
        /// </summary>
        public DVRProxy(UserCredentials userCredentials, Uri uri)
        {
            // maintain user and host name informatoion
            if (String.IsNullOrEmpty(userCredentials.ClientInfo))
            {
                userCredentials.ClientInfo = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
            }
            if (String.IsNullOrEmpty(userCredentials.ClientHost))
            {
                userCredentials.ClientHost = Environment.MachineName;
            }

            // setup the binding structure
            Binding binding = null;
            // http binding
            if (uri.Scheme == "http")
			{
                // http gets a WSHttpBinding with reliable sessions, MTOM message encoding and
                // security mode None.
                WSHttpBinding wsHttpBinding = new WSHttpBinding();
                wsHttpBinding.ReliableSession.Enabled = true;
                wsHttpBinding.Security.Mode = SecurityMode.None;
                wsHttpBinding.MessageEncoding = WSMessageEncoding.Mtom;
                wsHttpBinding.ReaderQuotas.MaxArrayLength = maxMessageSize;
                wsHttpBinding.MaxReceivedMessageSize = maxMessageSize;
                binding = wsHttpBinding;
			}
            // tcp binding
            else if (uri.Scheme == "net.tcp")
            {
                // net.tcp gets a NetTcpBinding with security off and the same size limits.
                NetTcpBinding tcpBinding = new NetTcpBinding();
                tcpBinding.Security.Mode = SecurityMode.None;
                tcpBinding.ReaderQuotas.MaxArrayLength = maxMessageSize;
                tcpBinding.MaxReceivedMessageSize = maxMessageSize;
                binding = tcpBinding;
            }
            // windows named pipe binding
            else if (uri.Scheme == "net.pipe")
            {
                // net.pipe gets a NetNamedPipeBinding with security off and the same size limits.
                NetNamedPipeBinding npBinding = new System.ServiceModel.NetNamedPipeBinding();
                npBinding.Security.Mode = NetNamedPipeSecurityMode.None;
                npBinding.ReaderQuotas.MaxArrayLength = maxMessageSize;
                npBinding.MaxReceivedMessageSize = maxMessageSize;
                binding = npBinding;
            }
            // Any other scheme, for example https or ftp, leaves binding null and ends
            // construction with an ArgumentException before any manager is created.
            if (binding == null)
            {
                throw new ArgumentException();
            }
          
            // create global proxy settings
            this.subDeviceMgr = new SubDeviceMgr(this, userCredentials, binding, uri.OriginalString);
            // register for configuration changed notifications
            subDeviceMgr.ConfigurationChangedEvent += OnConfigurationChanged;
        }

        /// <summary>
        /// The same manager, typed as ConnectionMgr, is used by live streams and motion queries to
        /// read the binding, the URI and the credentials.
        /// </summary>
        internal ConnectionMgr ConnectionMgr
        {
            get
            {
                return subDeviceMgr;
            }
        }

        /// <summary>
        /// Runs on whatever thread the manager raises the event on. Sinks are called in list order,
        /// so an exception from one sink stops the sinks after it.
        /// </summary>
        private void OnConfigurationChanged(object sender, EventArgs args)
        {
            System.Diagnostics.Trace.WriteLine("\nReset");

            // notify configuration changed
            foreach (IDVRProxyEventSink sink in configurationChangedEvent)
            {
                sink.ConfigurationChanged(this);
            }
        }

        #region IDVRProxy Members

        /// <summary>
        /// add event sink
        /// </summary>
        public void AddEventSink(IDVRProxyEventSink value)
        {
            configurationChangedEvent.Add(value);
        }

        /// <summary>
        /// Returns the same SubDeviceMgr instance, viewed as IConnection.
        /// </summary>
        public IConnection Connection
        {
            get { return subDeviceMgr; }

        }

        /// <summary>
        /// remove event sink
        /// </summary>
        public void RemoveEventSink(IDVRProxyEventSink value)
        {
            configurationChangedEvent.Remove(value);
        }

        public ISubDevice[] SubDevices
        {
            get { return subDeviceMgr.SubDevices; }
        }

        public ISystemInfo SystemInfo
        {
            get { return this.subDeviceMgr.SystemInfo; }
        }

        #endregion // IDVRProxy Members
    

        #region IDisposable Members

        /// <summary>
        /// Free all resources
        /// </summary>
        public void Dispose()
        {
		    subDeviceMgr.Dispose();
        }
        #endregion
    }

}
