// Operator-client communication layer: the server proxy information the host hands to each client, the
// connection states it reports, and the single-site, polling and multisite client bases.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Utilities;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using log4net;

namespace Ixdalin.Vms.Frontend.OpClient.Communication
{
    public enum ServerConnectionState
    {
        Invalid = 0,
        Offline,
        Configuration,
        ConfigurationOld,
        ConfigurationReadOnly,
        ConfigurationWriteLocked,
        ConfigurationWriteLockedBother,
        Monitor,
        Recording,
        Playback,
        PlaybackLocked,
        SingelseatLocked,
        SinglePlayback,
        InvalidLogin,
        LostConnection,
        Restart,
        ForcedOffline,
        OfflineLicenseFailure,
        DirectConnection,
        LocalConnection,
        DisconnectedByServer,
        ConnectionLost,
        Connecting,
        Disconnected,
        DisconnectedByClient,
        DisconnectedDueToInvalidVersion,
        CentralServerConnectionConnecting,
        CentralServerConnectionConnected,
        CentralServerConnectionClosedInitiatedByUser,
        CentralServerConnectionClosedByDomainIncompatibility,
        CentralServerConnectionClosedByServerIncompatibility,
        CentralServerConnectionClosedByNetworkFailure,
        CentralServerConnectionDisconnectedInitiatedByUser,
        CentralServerSecureConnectionClosedByAuthenticationFailure,
        CentralServerSecureConnectionClosedByAuthenticationExpiration,
        LoginInformation,
        LoginInformationNoDOMLoggedInUsers,
        LoginInformationSshAlreadyUsed,
        LoginInformationWrongLicenseFile,
        LoginInformationSshWrongHandshakeRequest,
        LoginLoipCredentialsRequired,
        LoginLoipNoConnection
    }

    public static class ServerConnectionStateExtensions
    {
        private static readonly HashSet<ServerConnectionState> ConnectedStates = new HashSet<ServerConnectionState>
        {
            ServerConnectionState.Configuration,
            ServerConnectionState.ConfigurationOld,
            ServerConnectionState.ConfigurationReadOnly,
            ServerConnectionState.ConfigurationWriteLockedBother,
            ServerConnectionState.Monitor,
            ServerConnectionState.Recording,
            ServerConnectionState.Playback,
            ServerConnectionState.PlaybackLocked,
            ServerConnectionState.SingelseatLocked,
            ServerConnectionState.SinglePlayback,
            ServerConnectionState.DirectConnection,
            ServerConnectionState.LocalConnection,
            ServerConnectionState.CentralServerConnectionConnected
        };

        /// <summary>True for the states in which the server answers service calls.</summary>
        public static bool IsConnected(this ServerConnectionState state)
        {
            return ConnectedStates.Contains(state);
        }
    }

    /// <summary>
    /// The servers a proxy belongs to: the main server of a multisite system.
    /// </summary>
    public interface ICentralServerProxyInfoParent
    {
        Guid MainServerId { get; }

        ICentralServerProxyInfo MainServerInfo { get; }
    }

    /// <summary>
    /// What the operator client host knows about one VMS server. The host creates it and hands it to the clients.
    /// </summary>
    public interface ICentralServerProxyInfo
    {
        string ServerName { get; }
        string ServerDisplayName { get; }
        string ServerNameForConnection { get; }
        string ServerDirectoryName { get; }
        Guid ServerId { get; }
        bool IsMainServer { get; }
        bool IsSshConnection { get; }
        bool IsSshClientConnected { get; }
        UserCredentials Credentials { get; }
        ICredentialProvider CredentialProvider { get; }
        bool HasInvalidUserCredentials { get; set; }
        ServerConnectionState ServerConnectionState { get; }
        ICentralServerProxyInfoParent Parent { get; }

        /// <summary>Configured service port → port to use (e.g. the local end of an SSH tunnel).</summary>
        IReadOnlyDictionary<int, int> GetVmsServicePortMapping();

        /// <summary>The versions of a service of this server, newest first; empty while unknown.</summary>
        IEnumerable<Version> GetServiceVersions(string serviceName);
    }

    public interface ISingleSiteClient
    {
        Type ClientType { get; }

        ICentralServerProxyInfo Parent { get; }

        void SetServerConnectionState(ServerConnectionState serverConnectionState);
    }

    /// <summary>
    /// A client of one service of one server.
    /// </summary>
    public abstract class SingleSiteClient<TService, TClientInterface> : ISingleSiteClient
    {
        protected SingleSiteClient(ICentralServerProxyInfo parent, IClient<TService> client)
        {
            Parent = parent;
            Client = client ?? throw new ArgumentNullException(nameof(client));
        }

        public ICentralServerProxyInfo Parent { get; }

        public Type ClientType => typeof(TClientInterface);

        protected IClient<TService> Client { get; }

        protected virtual bool IsClientEnabled
        {
            get { return Client.IsClientEnabled; }
            set { Client.IsClientEnabled = value; }
        }

        /// <summary>Enables the client in the connected states and disables it in all others.</summary>
        public virtual void SetServerConnectionState(ServerConnectionState serverConnectionState)
        {
            IsClientEnabled = serverConnectionState.IsConnected();
        }

        protected bool IsMethodSupported(string methodName, string serviceName)
        {
            return MinVersion.IsMethodAvailable<TService>(methodName, GetServiceVersion(serviceName));
        }

        protected bool IsPropertyAvailable<TDataContract>(string propertyName, string serviceName)
        {
            return MinVersion.IsPropertyAvailable<TDataContract>(propertyName, GetServiceVersion(serviceName));
        }

        private Version GetServiceVersion(string serviceName)
        {
            return Parent?.GetServiceVersions(serviceName)?.FirstOrDefault();
        }
    }

    /// <summary>
    /// A single-site client that polls its service: it initialises (e.g. signs in) and polls at once, then every
    /// polling interval; a failed initialisation is retried after the connect interval, and a failed poll starts
    /// over with the initialisation after the connect interval.
    /// </summary>
    public abstract class PollingSingleSiteClient<TService, TClientInterface> : SingleSiteClient<TService, TClientInterface>
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(PollingSingleSiteClient<TService, TClientInterface>));
        private readonly TimeSpan pollingInterval;
        private readonly TimeSpan connectInterval;
        private readonly object pollingLock = new object();
        private CancellationTokenSource pollingCancellation;

        protected PollingSingleSiteClient(ICentralServerProxyInfo parent, TimeSpan pollingInterval, TimeSpan connectInterval, IClient<TService> client)
            : base(parent, client)
        {
            this.pollingInterval = pollingInterval;
            this.connectInterval = connectInterval;
        }

        protected void StartPolling()
        {
            lock (pollingLock)
            {
                if (pollingCancellation != null)
                {
                    return;
                }

                pollingCancellation = new CancellationTokenSource();
                var token = pollingCancellation.Token;
                Task.Run(() => PollLoopAsync(token));
            }
        }

        protected void StopPolling()
        {
            lock (pollingLock)
            {
                pollingCancellation?.Cancel();
                pollingCancellation = null;
            }
        }

        protected virtual Task<bool> InitPollingAsync(ISession<TService> session)
        {
            return Task.FromResult(true);
        }

        protected abstract Task<bool> PollAsync(ISession<TService> session);

        private async Task PollLoopAsync(CancellationToken token)
        {
            var initialized = false;
            while (!token.IsCancellationRequested)
            {
                var wait = connectInterval;
                try
                {
                    var session = Client.Session;
                    if (!initialized)
                    {
                        initialized = await InitPollingAsync(session).ConfigureAwait(false);
                    }

                    if (initialized && !token.IsCancellationRequested)
                    {
                        initialized = await PollAsync(session).ConfigureAwait(false);
                        if (initialized)
                        {
                            wait = pollingInterval;
                        }
                    }
                }
                catch (Exception ex) when (!ex.IsCritical())
                {
                    Logger.Debug("Poll failed.", ex);
                    initialized = false;
                }

                try
                {
                    await Task.Delay(wait, token).ConfigureAwait(false);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Fans calls out to the single-site clients of several servers, keyed by server id.
    /// </summary>
    public abstract class MultisiteClientBase<TService, TClientInterface>
    {
        private readonly ConcurrentDictionary<Guid, TClientInterface> clients = new ConcurrentDictionary<Guid, TClientInterface>();

        protected ConcurrentDictionary<Guid, TClientInterface> Clients => clients;

        public virtual void AddSingleSiteClient(ICentralServerProxyInfo serverProxyInfo, ISingleSiteClient singleSiteClient)
        {
            if (serverProxyInfo == null)
            {
                throw new ArgumentNullException(nameof(serverProxyInfo));
            }

            if (!(singleSiteClient is TClientInterface typedClient))
            {
                throw new ArgumentException("The client does not implement " + typeof(TClientInterface).Name + ".", nameof(singleSiteClient));
            }

            clients[serverProxyInfo.ServerId] = typedClient;
        }

        public virtual void SetMainServerSingleSiteClient(ICentralServerProxyInfo serverProxyInfo, ISingleSiteClient singleSiteClient)
        {
        }

        public virtual void RemoveMainServerClient()
        {
        }

        public virtual bool RemoveServiceProxy(ICentralServerProxyInfo serverProxyInfo)
        {
            if (serverProxyInfo == null)
            {
                throw new ArgumentNullException(nameof(serverProxyInfo));
            }

            return clients.TryRemove(serverProxyInfo.ServerId, out _);
        }
    }

    /// <summary>
    /// Calls a remote operation and retries it while it fails with the given exception type.
    /// </summary>
    public class RemoteCallDecorator
    {
        private readonly int maxAttempts;

        public RemoteCallDecorator(int maxAttempts = 3)
        {
            this.maxAttempts = Math.Max(1, maxAttempts);
        }

        public void Call<TException>(string serverName, Action action) where TException : Exception
        {
            Call<TException>(serverName, TimeSpan.Zero, TimeSpan.Zero, action);
        }

        /// <summary>Waits firstDelay after the first failure and retryDelay after each further one.</summary>
        public void Call<TException>(string serverName, TimeSpan firstDelay, TimeSpan retryDelay, Action action) where TException : Exception
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    action();
                    return;
                }
                catch (TException) when (attempt < maxAttempts)
                {
                    Thread.Sleep(attempt == 1 ? firstDelay : retryDelay);
                }
            }
        }
    }
}


namespace Ixdalin.Vms.Frontend.OpClient.Communication
{
    /// <summary>Persistent caches of server data (server ids, time zones, versions), one store per key path.</summary>
    public interface IProxyCacheManager
    {
        HostApplication.Api.UserPreferences GetOrCreateCache(string[] keyPath);

        void Flush();
    }

    /// <summary>Asks the operator whether, and then how, the client restarts for a new configuration.</summary>
    public interface IConfigChangeRestartHandler
    {
        void ShowInfo(string message);

        bool IsRestartAllowed(ICentralServerProxyInfo server, string question);

        void Restart(ICentralServerProxyInfo server, bool forceRestart, string message);
    }

    public interface IMonitorConfigurationSync
    {
        event EventHandler SyncStateChanged;

        bool IsConfigurationInSync { get; }

        Version ClientVersion { get; }

        Version ServerVersion { get; }
    }
}
