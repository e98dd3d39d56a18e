using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel.Channels;
using System.ServiceModel;
using Ixdalin.VideoSDKs.DVR.DVRProxy;
using Ixdalin.VideoSDKs.DVR.DVRProxy.Core;
using Ixdalin.VideoSDKs.DVR.DVRService.DataContracts;
using System.Threading;
using Ixdalin.VideoSDK5.PelvaBex.DVRProxy;


namespace Ixdalin.DVR.DVRProxy
{
    internal abstract class ConnectionMgr : Ixdalin.VideoSDKs.DVR.DVRProxy.Core.IConnection, IDisposable
    {

        DVRProxy dvrProxy;
        readonly string uri;
        readonly string originalUri;
        UserCredentials userCredentials;
        Binding binding;

        protected WorkerThreadWCF<DVRClient> thread = null;

        ConnectionState connectionState = ConnectionState.ConnectionState_Disconnected;
        SyncList<IConnectionEventSink> connectionStateEvent = new SyncList<IConnectionEventSink>();

        // Is updated whenever a connection state changes
        DateTime timeStamp = DateTime.UtcNow;

        object syncRoot = new object();

        //---------------------------------------------
        // IDisposable implementation
        //---------------------------------------------
        #region IDisposable Members
        // We need to know if the object is disposed.  After an object is disposed
        // all calls on the object should return an error.  disposed is false until
        // the object is disposed.
        bool disposed = false;

        // Implement IDisposable.
        // Call Dispose to clean up all resources associated with the object.
        public void Dispose()
        {
            // The flag is set before the worker is stopped, so a Connect that comes in afterwards
            // throws instead of starting a new worker. State is not changed here, so no
            // Disconnected event is raised.
            disposed = true;

            // Shut down the connection thread
            lock (syncRoot)
            {
                if (thread != null)
                {
                    thread.Shutdown();
                    thread = null;
                }
            }
        }
        #endregion


        internal ConnectionMgr(DVRProxy dvrProxy, UserCredentials userCredentials, Binding binding, string uri)
        {

            this.dvrProxy = dvrProxy;
            this.originalUri = uri;
            this.uri = uri + "/DVR";

            this.userCredentials = userCredentials;
            this.binding = binding;
        }

        //---------------------------------------------
        // IConnection implementation
        //---------------------------------------------        
        #region IConnection Members

        public void AddEventSink(IConnectionEventSink value)
        {
            connectionStateEvent.Add(value);
        }

        public void Connect()
        {

            if (disposed)
            {
                throw new ObjectDisposedException("ConnectionMgr");
            }

            // call the implementation sets the web service connection state to Connecting.
            // This call also raises the ConnectionStateEvent
            ConnectionState = ConnectionState.ConnectionState_Connecting;

            lock (syncRoot)
            {
                if (thread == null)
                {
                    // Only one worker exists per manager. A repeated Connect reuses it and just
                    // triggers another run.
                    thread = new WorkerThreadWCF<DVRClient>("Connection thread", ConnectionProc, 5000);
                    thread.Start();
                }
                thread.Execute();
            }

        }

        public ConnectionState ConnectionState
        {
            get
            {
                return connectionState;
            }

            private set
            {

                bool raiseEvent = false;

                lock (syncRoot)
                {
                    if (connectionState != value)
                    {

                        // The Connection State cannot change from ConnectionState_Disconnected to
                        // Connection state other than ConnectionState_Connecting. Do not raise an event
                        //  in this case.

                        if (connectionState != ConnectionState.ConnectionState_Disconnected ||
                            value == ConnectionState.ConnectionState_Connecting)
                        {

                            connectionState = value;
                            timeStamp = DateTime.UtcNow;
                            raiseEvent = true;
                        }
                    }
                }

                // Listeners are called outside the lock, so a sink that calls back into Connect or
                // Disconnect cannot deadlock on syncRoot.
                if (raiseEvent)
                {
                    RaiseConnectionStateEvent(value);
                }
            }
        }

        void RaiseConnectionStateEvent(ConnectionState state)
        {
            // The subclass hook runs before any registered sink, so sinks observe a state the
            // subclass has already handled.
            OnConnectionState(state);
            foreach (IConnectionEventSink sink in connectionStateEvent)
            {
                sink.ConnectionStateChanged(this.DVRProxy, state);
            }

        }

        public void Disconnect()
        {

            // --Disconnect from the web service (stop the connection thread). If we have an active web service 
            // connection the thread will be shut down and the connection closed)........

            // This call sets the ConnectionState state to ConnectionState_Disconnected
            ConnectionState = ConnectionState.ConnectionState_Disconnected;

            lock (syncRoot)
            {
                if (thread != null)
                {
                    thread.Shutdown();
                    thread = null;
                }
            }

        }

        /// <summary>
        /// Check if DVR service is connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return (ConnectionState == ConnectionState.ConnectionState_Connected);
            }
        }

        public void RemoveEventSink(IConnectionEventSink value)
        {
            connectionStateEvent.Remove(value);
        }
      
        /// <summary>
        /// TimeOfLastStateChange
        /// </summary>
        public DateTime TimeOfLastStateChange
        {
            get
            {
                return timeStamp;
            }
        }

        public string Uri
        {
            get
            {
                return originalUri;
            }
        }

        public DVRProxy DVRProxy
        {
            get
            {
                return dvrProxy;
            }
        }

        #endregion

        public Binding Binding
        {
            get
            {
                return binding;
            }
        }

        /// <summary>
        /// Encrypt user credentials before passing it to DVR service.
        /// </summary>
        public UserCredentials UserCredentials
        {
            get
            {
                // Each read builds a new object, so the stored credentials are never replaced by
                // their encrypted form and encryption is not applied twice on a reconnect.
                UserCredentials user = new UserCredentials();
                user.Name = userCredentials.Name;
                user.Password = userCredentials.Password;
                user.ClientHost = userCredentials.ClientHost;
                user.ClientInfo = userCredentials.ClientInfo;

                // Only on Windows XP or later (version 5.1 and above) are the name and password
                // encrypted through the COM class. On older systems they are sent as given.
                if (IsOsVersionWinXPorLater())
                {
                    Interop.DVRProxyInterfaces.Encryptor encryptorObj = 
                        (Interop.DVRProxyInterfaces.Encryptor)Activator.CreateInstance(
                        Type.GetTypeFromCLSID(new Guid("E9F7D457-6DF5-441C-89BF-D808DFB67D65")));

                    user.Name = encryptorObj.Encrypt(user.Name);
                    user.Password = encryptorObj.Encrypt(user.Password);
                }
                return user;
            }
        }


        #region Virtual functions

        internal bool IsOsVersionWinXPorLater()
        {

            OperatingSystem os = Environment.OSVersion;

            // The encryptor is a Windows COM class; other platforms send the credentials as given.
            if (os.Platform != PlatformID.Win32NT)
            {
                return false;
            }

            // Windows version 6 and above passes. Version 5 passes only for minor 1 and above, so
            // 5.0 fails, as does everything below 5.
            if (os.Version.Major > 5)
            {
                return true;
            }
            else if (os.Version.Major == 5)
            {
                if (os.Version.Minor >= 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }


        abstract protected void OnConnectionState(ConnectionState state);
        abstract protected void OnConnected(DVRInfo dvrInfo);
        abstract protected void OnProcessEvents(DVREvents dvrEvents);

        #endregion    


        #region Connection Thread Functions

        /// <summary>
        /// Function is executed in a thread to open a connection
        /// </summary>
        protected void Connect(WorkerThreadWCF<DVRClient> thread)
        {

            // Open
            DVRClient channel = thread.Channel = new DVRClient(Binding, new EndpointAddress(uri));
            channel.Open();

            // Initialize
            if (!thread.IsShuttingdown)
            {
                // Logon failures surface here as FaultException<WrongUserCredentialsException>,
                // which ConnectionProc turns into LogonFailed.
                DVRInfo dvrInfo = channel.Initialize(UserCredentials);
                OnConnected(dvrInfo);
                // Connected is set only after OnConnected has returned, so listeners never see
                // Connected before the subclass has its DVRInfo.
                ConnectionState = ConnectionState.ConnectionState_Connected;

            }
        }

        /// <summary>
        /// Function is executed in a thread to get results from main input queue
        /// </summary>
        private void GetEvents(WorkerThreadWCF<DVRClient> thread)
    	{   
            DVREvents dvrEvents = thread.Channel.GetEvents();

            // Events are handed on only when the reply is not null and no shutdown has begun.
            if ((dvrEvents != null) && (!thread.IsShuttingdown))
            {
                OnProcessEvents(dvrEvents);
            }

    	}

        /// <summary>
        /// Thread is stopped by this class, either by calling 'Close' or 'Abort'
        /// </summary>
        void ConnectionProc(object state)
        {
            WorkerThreadWCF<DVRClient> thread = (WorkerThreadWCF<DVRClient>)state;
            try
            {
                // The channel takes one call at a time (SubDeviceMgr's live-stream requests lock the
                // same worker), as Mono's duplex channel does not correlate concurrent replies.
                lock (thread)
                {
                    // Connecting and LogonFailed both retry the logon; Connected polls once for
                    // events; any other state only closes the channel, which is how a worker left
                    // running after Disconnect winds down.
                    switch (ConnectionState)
                    {
                        case ConnectionState.ConnectionState_Connecting:
                        case ConnectionState.ConnectionState_LogonFailed:
                            Connect(thread);
                            break;

                        case ConnectionState.ConnectionState_Connected:
                                GetEvents(thread);
                            break;

                        default:
                            thread.CloseChannel();
                            break;
                    }
                }
            }
            catch (TimeoutException ex)
            {
                System.Diagnostics.Trace.WriteLine("TimeoutException: " + ex.Message);
                // Can happen if device is offline
                if (!thread.IsShuttingdown)
                {
                    ConnectionState = ConnectionState.ConnectionState_Connecting;
                }
                // in this case, we try to disconnect and re-connect as soon as possible
                thread.AbortChannel();
            }
            catch (FaultException<WrongUserCredentialsException> ex)
            {
                System.Diagnostics.Trace.WriteLine("WrongUserCredentialsException: " + ex.Message);
                ConnectionState = ConnectionState.ConnectionState_LogonFailed;
                thread.CloseChannel();

            }
            catch (EndpointNotFoundException ex)
            {
                System.Diagnostics.Trace.WriteLine("EndpointNotFoundException: " + ex.Message);
                // Can happen if device is offline
                if (!thread.IsShuttingdown)
                {
                    ConnectionState = ConnectionState.ConnectionState_Connecting;
                }
                thread.AbortChannel();
            }
            catch (CommunicationException ex)
            {
                System.Diagnostics.Trace.WriteLine("CommunicationException: " + ex.Message);
                // Can happen if device is offline
                if (!thread.IsShuttingdown)
                {
                    ConnectionState = ConnectionState.ConnectionState_Connecting;
                }
                // in this case, we try to disconnect and re-connect as soon as possible
                thread.AbortChannel();
            }
            catch (Exception ex)
            {
                // We need to reconnect on ALL Exceptions!
                System.Diagnostics.Trace.WriteLine("Exception: " + ex.Message);
                if (!thread.IsShuttingdown)
                {
                    ConnectionState = ConnectionState.ConnectionState_Connecting;
                }
                thread.CloseChannel();
            }

            // Start the execute loop only if connection is still there
            if (ConnectionState == ConnectionState.ConnectionState_Connected)
            {
                thread.Execute();
            }
        }


        #endregion
    }
}
