/*
 * Stores a user's preferences in a per-user local file and copies that file to or from the server.
 * SaveUserData encodes and writes the file and remembers its path and user id. SendDataToServer
 * and SendFile later reuse both values, so a save must come before a send.
 * ReceivePreferencesFromServer downloads the bytes, writes them to the same kind of file and then
 * decodes them. Once a download has been tried, polling calls GetVersion every few seconds and
 * turns the result into ConnectionState. SetServerConnectionState turns the client on or off, and
 * the reconnect handlers build a replacement client when the server's authentication requirement
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.HostApplication.Api;
using Ixdalin.IoCServiceProvider;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.OpClient.ServerManagementInterfaces;
using Ixdalin.Vms.Frontend.Shared.ConnectionMonitoring;
using Ixdalin.Vms.Infrastructure.Threading.Async;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.Communication.UserPreferencesClient;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using Ixdalin.Vms.Shared.WebServices.Contracts.UserPreferences;
using log4net;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public class UserPreferencesClient
        : PollingSingleSiteClient<IUserPreferenceServiceAsync, IUserPreferencesClient>,
            IUserPreferencesClient, IMonitoredConnectionProvider, IMonitoredConnection, IReconnectHandling
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(UserPreferencesClient));
        /// <summary>
        /// Passed to the base class twice, as both of its interval arguments.
        /// </summary>
        private static readonly TimeSpan PollingInterval = TimeSpan.FromSeconds(5);
        private readonly ICentralServerProxyInfo server;
        private readonly IClientFactory clientFactory;
        private readonly ILocalFileHelper localFileHelper;
        /// <summary>
        /// Starts signaled, so the first wait on it passes at once. It is only exposed here through
        /// Synchronizer for callers to coordinate on.
        /// </summary>
        private readonly AutoResetEvent synchronizer = new AutoResetEvent(true);
        private ServerConnectionState currentServerConnectionState;
        /// <summary>
        /// Set after the first download attempt and read by PollAsync. Volatile, so the polling
        /// path sees the write made on the caller's thread.
        /// </summary>
        private volatile bool getFileHasBeenCalled;
        /// <summary>
        /// Path and user id from the last SaveUserData call. SendDataToServer and SendFile use
        /// these instead of taking parameters.
        /// </summary>
        private string savedFileName;
        private Guid userId;
        private MonitoredConnectionState connectionState = MonitoredConnectionState.Connected;
        /// <summary>
        /// Static, so every instance shares one executor for the Begin/End send calls.
        /// </summary>
        private static readonly AsyncExecution AsyncExecution = new AsyncExecution("UserPreferences", Environment.ProcessorCount);

        public UserPreferencesClient(ICentralServerProxyInfo server, IClientFactory clientFactory, IClient<IUserPreferenceServiceAsync> communicationClient)
            : base(server, PollingInterval, PollingInterval, communicationClient)
        {
            this.server = server ?? throw new ArgumentNullException(nameof(server));
            this.clientFactory = clientFactory;
            // The file-name helper is looked up by name from the service provider, not injected.
            localFileHelper = ServiceProvider.GetObject<ILocalFileHelper>("LocalFileHelper");
            // Starts as Configuration, so a first SetServerConnectionState(Configuration) counts
            // as no change and skips the enable step.
            currentServerConnectionState = ServerConnectionState.Configuration;
            Logger.Info("OpClient UserPreferencesClient created!");
        }

        public AutoResetEvent Synchronizer => synchronizer;

        public bool SaveUserData(Guid userIdToSave, UserPreferences preferences, IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            var userDataFileName = localFileHelper.BuildUserDataFileName(userIdToSave, Parent.ServerDirectoryName);
            // These are stored before the try block, so a later send uses this path even when
            // encoding or writing fails.
            this.savedFileName = userDataFileName;
            this.userId = userIdToSave;
            try
            {
                var userPreferencesData = UserPreferencesHelper.EncodeUserPreferences(preferences, allowedTypesForXmlDeserialization);
                UserPreferencesHelper.SavePreferencesToClientSideFile(userDataFileName, userPreferencesData);
                return true;
            }
            catch (Exception ex) when (!ex.IsCritical() && !(ex is NotAllowedTypeSerializationException))
            {
                Logger.ErrorFormat("Exception while saving user preferences file: {0}", ex);
                return false;
            }
        }

        public bool SendDataToServer()
        {
            try
            {
                // Sends the file as last written by SaveUserData. A
                // FaultException<UserPreferenceFault> from the service and other non-critical
                // errors both end in false.
                var userPreferencesBytes = UserPreferencesHelper.ReadEncodedPreferencesFromClientSideFile(savedFileName);
                SendFile(userPreferencesBytes);
                return true;
            }
            catch (FaultException<UserPreferenceFault> ex)
            {
                Logger.ErrorFormat("Sending user preferences file to server failed: {0}", ex.Message);
                return false;
            }
            catch (Exception ex) when (!ex.IsCritical())
            {
                Logger.ErrorFormat("Sending user preferences file to server failed: {0}", ex.Message);
                return false;
            }
        }

        public bool ReceivePreferencesFromServer(Guid userIdToReceive, out UserPreferences userPreferences, IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            var userDataFileName = localFileHelper.BuildUserDataFileName(userIdToReceive, Parent.ServerDirectoryName);

            userPreferences = null;
            var success = ReceivePreferencesFromServerInternal(userDataFileName, userIdToReceive);
            if (success)
            {
                success = ReadPreferencesFromFile(userDataFileName, out userPreferences, allowedTypesForXmlDeserialization);
            }

            return success;
        }

        public bool ReadPreferencesFromFile(string userDataFileName, out UserPreferences userPreferences, IEnumerable<Type> allowedTypesForXmlDeserialization)
        {
            return UserPreferencesHelper.ReadPreferencesFromClientSideFile(userDataFileName, out userPreferences, allowedTypesForXmlDeserialization);
        }

        private void SendFile(byte[] data)
        {
            // When the client is disabled this only logs and returns, and SendDataToServer still
            // reports true.
            if (!IsClientEnabled)
            {
                Logger.WarnFormat("Sending user preferences {0} (size {1}) to server failed because UserPreferencesClient currently not enabled", this.userId, data.Length);
                return;
            }

            var stopWatch = new Stopwatch();
            stopWatch.Start();

            // An authenticated client sends only the bytes. Otherwise the file is keyed by the
            // string form of the stored user id.
            if (Client.IsUsingAuthentication)
            {
                Client.Session.CallOperation(proxy => proxy.SetUserPreferences(data));
            }
            else
            {
                Client.Session.CallOperation(proxy => proxy.SetFile(this.userId.ToString(), data));
            }

            stopWatch.Stop();

            Logger.InfoFormat("Send file {0} (size {1})to server using WebService took {2} ms.", this.userId, data.Length, stopWatch.ElapsedMilliseconds);
        }

        public IAsyncExecutionResult<bool> BeginSendDataToServer(AsyncCallback callback, object state)
        {
            // Runs SendDataToServer on the shared executor. The result must be collected with
            // EndSendDataToServer.
            return AsyncExecution.BeginAsyncExecution<bool>(() => SendDataToServer(), callback, state);
        }

        public bool EndSendDataToServer(IAsyncExecutionResult<bool> result)
        {
            return AsyncExecution.EndAsyncExecution(result);
        }

        private bool ReceivePreferencesFromServerInternal(string path, Guid userIdGuid)
        {
            // Returns before the try block, so a disabled client does not set getFileHasBeenCalled
            // and polling stays idle.
            if (!IsClientEnabled)
            {
                return false;
            }

            var fileInfo = new FileInfo(path);

            // Create directory if not existing
            if ((fileInfo.Directory != null) && (!fileInfo.Directory.Exists))
            {
                fileInfo.Directory.Create();
            }

            try
            {
                var userPreferencesBytes = new byte[0];

                var stopWatch = new Stopwatch();
                stopWatch.Start();
                // The authentication mode is checked inside the operation: GetUserPreferences when
                // authenticated, otherwise GetFile keyed by the user id string.
                userPreferencesBytes = Client.Session.CallOperation(proxy => Client.IsUsingAuthentication ? proxy.GetUserPreferences() : proxy.GetFile(userIdGuid.ToString()));
                stopWatch.Stop();

                Logger.InfoFormat("Received file {0} (size {1}), elapsed time={2}", userIdGuid, userPreferencesBytes.Length, stopWatch.ElapsedMilliseconds);

                // The downloaded bytes overwrite the local file, which
                // ReceivePreferencesFromServer then decodes.
                UserPreferencesHelper.SavePreferencesToClientSideFile(path, userPreferencesBytes);
                return true;
            }
            catch (FaultException<UserPreferenceFault> ex)
            {
                Logger.ErrorFormat("Receiving user preferences file from server failed: {0}", ex.Message);
                return false;
            }
            catch (Exception ex) when (!ex.IsCritical())
            {
                Logger.ErrorFormat("Receiving/saving user preferences file from server failed: {0}", ex.Message);
                return false;
            }
            finally
            {
                // Set in finally, so a failed download still allows polling to start.
                this.getFileHasBeenCalled = true;
            }
        }

        public override void SetServerConnectionState(ServerConnectionState serverConnectionState)
        {
            // Each branch acts only when the state actually changes, so repeating the current
            // state does nothing. An unlisted value throws InvalidEnumArgumentException.
            switch (serverConnectionState)
            {
                case ServerConnectionState.Configuration:
                case ServerConnectionState.ConfigurationOld:
                case ServerConnectionState.Monitor:
                case ServerConnectionState.Recording:
                case ServerConnectionState.Playback:
                case ServerConnectionState.ConfigurationReadOnly:
                case ServerConnectionState.ConfigurationWriteLockedBother:
                case ServerConnectionState.PlaybackLocked:
                case ServerConnectionState.SingelseatLocked:
                case ServerConnectionState.SinglePlayback:
                    if (this.currentServerConnectionState != serverConnectionState)
                    {
                        Logger.DebugFormat("Server {0}: change of ServerConnectionState: {1} --> {2}; ==> IsClientEnabled = true.", Parent.ServerName, this.currentServerConnectionState, serverConnectionState);
                        this.currentServerConnectionState = serverConnectionState;
                        IsClientEnabled = true;
                    }

                    break;
                // InvalidLogin leaves IsClientEnabled as it is. It marks the monitored connection
                // as Connecting and hands the state to the base class.
                case ServerConnectionState.InvalidLogin:
                    if (this.currentServerConnectionState != serverConnectionState)
                    {
                        Logger.DebugFormat("Server {0}: change of ServerConnectionState: {1} --> {2}; ==> IsClientEnabled = true.", Parent.ServerName, this.currentServerConnectionState, serverConnectionState);
                        this.currentServerConnectionState = serverConnectionState;
                        ConnectionState = MonitoredConnectionState.Connecting;

                        base.SetServerConnectionState(serverConnectionState);
                    }

                    break;
                case ServerConnectionState.Offline:
                case ServerConnectionState.Invalid:
                case ServerConnectionState.LostConnection:
                case ServerConnectionState.ConfigurationWriteLocked:
                case ServerConnectionState.Restart:
                    // These states disable the client, which makes both the send and the receive
                    // paths back off without contacting the server.
                    if (this.currentServerConnectionState != serverConnectionState)
                    {
                        Logger.DebugFormat("Server '{0}': change of ServerConnectionState: {1} --> {2}; ==> IsClientEnabled = false.", Parent.ServerName, this.currentServerConnectionState, serverConnectionState);
                        this.currentServerConnectionState = serverConnectionState;
                        IsClientEnabled = false;
                    }

                    break;
                default:
                    throw new InvalidEnumArgumentException("serverConnectionState", (int)serverConnectionState, typeof(ServerConnectionState));
            }
        }

        protected override async Task<bool> PollAsync(ISession<IUserPreferenceServiceAsync> session)
        {
            // Nothing is polled until a download has been attempted. Until then this returns false
            // and ConnectionState stays as it is.
            if (!getFileHasBeenCalled)
            {
                return false;
            }

            // Only the success flag is used. default(Version) is the fallback result, and
            // Task.FromResult wraps the synchronous GetVersion call.
            var (_, pollSuccess) = await session.TryCallOperationAsync(s => Task.FromResult(s.GetVersion()), default(Version));
            ConnectionState = pollSuccess ? MonitoredConnectionState.Connected : MonitoredConnectionState.Connecting;
            return pollSuccess;
        }

        public IMonitoredConnection GetConnectionMonitor()
        {
            // The client is its own connection monitor, since it also implements
            // IMonitoredConnection.
            return this;
        }

        public MonitoredConnectionState ConnectionState
        {
            get => this.connectionState;
            // Private, so only PollAsync and the InvalidLogin branch change it. The event fires
            // only on a real change, so repeated poll results raise nothing.
            private set
            {
                if (this.connectionState != value)
                {
                    Logger.InfoFormat("Server '{0}': MonitoredConnectionState changes: {1} --> {2}", Parent.ServerName, this.connectionState, value);
                    this.connectionState = value;
                    ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void Connect()
        {
            StartPolling();
        }

        public event EventHandler ConnectionStateChanged;

        public string DebugName => "UserPreferencesClient";

        /// <summary>
        /// Returns a factory only when the need for authentication differs from what this client
        /// uses. Null means the existing instance is kept.
        /// </summary>
        public Func<ISingleSiteClient> HandleReconnectAndRecreation(ICentralServerProxy reconnectingServer)
        {
            var oldNeedsAuthentication = Client.IsUsingAuthentication;
            var newNeedsAuthentication = this.clientFactory.DoesUserPreferencesClientNeedAuthentication((ICentralServerProxy)server);
            if (oldNeedsAuthentication != newNeedsAuthentication)
            {
                return () => this.clientFactory.CreateUserPreferencesClient((ICentralServerProxy)server);
            }

            return null;
        }

        public void InitializeNewInstance(ISingleSiteClient newInstance)
        {
            if (newInstance is UserPreferencesClient newClient)
            {
                // The new client is marked as already downloaded, so its first poll calls
                // GetVersion instead of returning false. Instances of other types are left alone.
                newClient.getFileHasBeenCalled = true;
                newClient.StartPolling();
            }
        }
    }
}
