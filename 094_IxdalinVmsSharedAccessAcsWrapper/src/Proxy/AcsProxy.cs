using log4net;
using Ixdalin.Platform.Access.Client;
using Ixdalin.Utilities;
using Ixdalin.Vms.Infrastructure.Threading.Async;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Contracts.Services;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Descriptors;
using Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Services;
using Ixdalin.Vms.Shared.Subsystem.Contracts;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Vms.Infrastructure.Threading.Utilities;
using Microsoft.Rest;

namespace Ixdalin.Vms.Shared.Access.AcsWrapper.Imp.Proxy
{
    /// <summary>
    ///     Implements a Acs proxy interface (see <see cref="IAcsProxyInternal"/>).
    /// </summary>
    internal class AcsProxy : IAcsProxyInternal
    {
        private readonly ISubsystemServiceRegistry<IAcsService> serviceProviderRegistry;
        private readonly AcsDefaultProxySettings proxySettings;
        private readonly OrderedExecution orderedExecution;
        private readonly CancellationTokenSource ctsStop;
        private readonly IClientFactory accessClientFactory;
        private bool isDisposed;

        /// <summary>
        ///     Ctor
        /// </summary>
        /// <param name="acsServiceFactory">Specifies the service factory for creating Acs services.</param>
        /// <param name="acsDescriptors">Specifies the 'Access' descriptors.</param>
        /// <param name="accessClientFactory"></param>
        internal AcsProxy(IAcsServiceFactory acsServiceFactory, IAcsDescriptors acsDescriptors, IClientFactory accessClientFactory)
        {
            if (acsServiceFactory == null)
            {
                throw new ArgumentNullException(nameof(acsServiceFactory));
            }

            // Services are created here but receive the proxy only in InitServices, after a
            // successful connect.
            this.serviceProviderRegistry = acsServiceFactory.CreateServices();
            this.AcsDescriptors = acsDescriptors;
            this.accessClientFactory = accessClientFactory;

            // All connection state events go through this single ordered queue, so handlers see
            // state changes in the order they happened.
            this.orderedExecution = new OrderedExecution("AcsProxyEventDispatcher") ;
            this.proxySettings = new AcsDefaultProxySettings(this);

            // Runs before any handler can be attached, so the change from the default state fires
            // no event.
            UpdateConnectionState(ProxyConnectionState.Connecting);
            this.ctsStop = new CancellationTokenSource();
        }

        /// <summary>
        ///     Gets the network address (ip or dns name of 'Access' server).
        /// </summary>
        public string NetworkAddress { get; private set; }

        /// <summary>
        ///     Gets the user name for the 'Access' connection.
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        ///     Gets the user password for the 'Access' connection.
        /// </summary>
        private string UserPassword { get; set; }

        /// <summary>
        ///     Connects asynchronously to an 'Access' server.
        /// </summary>
        /// <param name="networkAddress">The address of the server, i.e. IP address or DNS name.</param>
        /// <param name="userName">The user name which has administrator rights on Access server.</param>
        /// <param name="userPassword">The user password.</param>
        /// <param name="connectionToken">The connection token which is passed through on the connection state change event.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A task that represents the asynchronous connect operation.</returns>
        public async Task<bool> ConnectAsync(string networkAddress, string userName, string userPassword,
            object connectionToken, CancellationToken cancellationToken)
        {
            NetworkAddress = networkAddress;
            UserName = userName;
            UserPassword = userPassword;
            ConnectionToken = connectionToken;

            // On failure TryConnectAsync rethrows, so this only returns false if the client itself
            // comes back null.
            this.AccessClient = await TryConnectAsync(cancellationToken);
            return this.AccessClient != null;
        }

        /// <summary>
        ///     Gets the connection token which was passed through at connection time.
        /// </summary>
        public object ConnectionToken { get; private set; }

        /// <summary>
        ///     Gets the server certificate.
        /// </summary>
        /// <remarks>
        ///     Result depends upon the underlying subsystem and at the moment
        ///     the connection has already been established.
        /// </remarks>
        public X509Certificate ServerCertificate { get; }

        /// <summary>
        ///     Gets the connection state.
        /// </summary>
        public ProxyConnectionState ConnectionState { get; private set; }

        /// <summary>
        ///     Gets the provider of the available (AS) services.
        /// </summary>
        /// <value>The provider.</value>
        public ISubsystemServiceProvider ServiceProvider => this.serviceProviderRegistry;

        /// <summary>
        ///     Closes the 'Access' connection.
        /// </summary>
        /// <remarks>
        ///     After closing the connection, the proxy cannot reconnect.
        ///     A new proxy instance must be created.
        /// </remarks>
        public void CloseConnection()
        {
            // The graceful path disposes the client, reports Disconnected and then disposes the
            // proxy, so the proxy cannot be reused.
            InternalCloseConnection(true);
        }

        /// <summary>
        ///     Gets the proxy settings.
        /// </summary>
        public IProxySettings Settings => proxySettings;

        /// <summary>
        ///     Notifies when there is a proxy connection state change.
        /// </summary>
        public event EventHandler<ProxyConnectionStateChangeEventArgs> ConnectionStateChangeEvent;

        /// <summary>
        ///     Disposes the proxy.
        /// </summary>
        public void Dispose()
        {
            if (isDisposed)
            {
                return;
            }

            // Set before CloseConnection, because InternalCloseConnection calls Dispose again and
            // would otherwise recurse.
            isDisposed = true;

            if (IsConnected)
            {
                CloseConnection();
            }

            // Cancelling through the queue lets the events queued so far, the final Disconnected or
            // LostConnection among them, reach subscribers, and stops those queued later while the
            // services are being disposed.
            this.orderedExecution.Add(this.orderedExecution.Cancel);

            try
            {
                foreach (var service in this.serviceProviderRegistry.Services)
                {
                    service.Dispose();
                }

                ctsStop.Dispose();
                this.orderedExecution.Dispose();
            }
            catch (Exception ex)
            {
                // Non-critical errors during teardown are swallowed so that Dispose never fails on
                // them.
                if (ExceptionHandler.IsCritical(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        ///     Gets access to low-level 'Access' API client.
        /// </summary>
        public IAmsClient AccessClient { get; private set; }

        /// <summary>
        ///     Gets the 'ACS' specific descriptors.
        /// </summary>
        public IAcsDescriptors AcsDescriptors { get; }

        /// <summary>
        ///     Gets whether the proxy is connected.
        /// </summary>
        public bool IsConnected => this.ConnectionState == ProxyConnectionState.Connected;

        /// <summary>
        ///     Invoked by the proxy services if a command is failed while sending and the proxy connection state is unknown.
        /// </summary>
        /// <remarks>
        ///     For internal use only!
        /// </remarks>
        public Task RequestDisconnectOnFailureAsync()
        {
            // Runs on the thread pool, so the calling service does not block while the proxy tears
            // itself down.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    if (IsConnected)
                    {
                        // A non-graceful close reports LostConnection instead of Disconnected and
                        // leaves the client undisposed.
                        InternalCloseConnection(false);
                    }
                }
                catch (ObjectDisposedException)
                {
                }
            });
        }

        /// <summary>
        ///     Fires the 'Access' event within a dispatcher thread.
        /// </summary>
        /// <param name="action"></param>
        public void FireAcsEvent(Action action)
        {
            if (action != null)
            {
                // A null action is dropped silently rather than queued.
                this.orderedExecution.Add(action);
            }
        }

        /// <summary>
        ///     Initiates the connection to the 'Access' server asynchronously.
        /// </summary>
        /// <returns>the 'A(C)S' client instance.</returns>
        private async Task<IAmsClient> TryConnectAsync(CancellationToken cancellationToken)
        {
            UpdateConnectionState(ProxyConnectionState.Connecting);

            try
            {
                // !!! The access client factory does have blocking calls. Make sure, not to break out earlier
                //     because of a timeout. (should be other way around but the access client has no prober fetch
                //     level timeout settings...)

                var acsClient = await accessClientFactory.CreateAccessClientAsync(new Uri(NetworkAddress), UserName, UserPassword).WithCancellationAsync(cancellationToken);

                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat(
                        "Acs proxy '{0}' | Connection to access client established",
                        Utility.GetHost(NetworkAddress));
                }

                // The catalogue must be loaded before InitServices, because services read the
                // descriptors when they execute commands.
                await AcsDescriptors.LoadAsync(acsClient, cancellationToken);

                InitServices();

                // State becomes Connected before the check loop starts, because the loop exits at
                // once unless IsConnected is true.
                UpdateConnectionState(ProxyConnectionState.Connected);
                StartConnectionCheckCycle(acsClient);
                return acsClient;
            }
            catch (OperationCanceledException ex)
            {
                // Tells a cancellation requested by the caller apart from one raised inside the
                // client library.
                if (cancellationToken.IsCancellationRequested)
                {
                    Logger.InfoFormat("Acs proxy '{0}' | Creating a connection has been canceled",
                        Utility.GetHost(NetworkAddress));
                }
                else
                {
                    Logger.WarnFormat(
                        "Acs proxy '{0}' | Access library has canceled an operation through an '{1}'.",
                        Utility.GetHost(NetworkAddress), ex.GetType());
                }

                // No information about the failure, so we say 'ConnectionFailed'.
                UpdateConnectionState(ProxyConnectionState.ConnectionFailed);
                throw;
            }
            catch (Exception ex)
            {
                if (ExceptionHandler.IsCritical(ex))
                {
                    throw;
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat("Acs proxy '{0}' | Creating a connection failed with an exception: {1}", Utility.GetHost(NetworkAddress), ex);
                }
                // Chooses WrongCredentials or ConnectionFailed, then rethrows so ConnectAsync
                // never returns false here.
                UpdateExceptionalConnectionState(ex);

                throw;
            }
        }

        private void UpdateExceptionalConnectionState(Exception ex)
        {
            // A security exception or an unauthorized HTTP response counts as bad credentials;
            // every other failure is ConnectionFailed.
            if (ex is System.Security.SecurityException || Utility.IsUnauthorized(ex as HttpOperationException))
            {
                UpdateConnectionState(ProxyConnectionState.WrongCredentials);
                return;
            }

            UpdateConnectionState(ProxyConnectionState.ConnectionFailed);
        }

        /// <summary>
        ///     Closes the 'Access' connection.
        /// </summary>
        /// <param name="closeGracefully">True if the connection gets closed gracefully.</param>
        internal void InternalCloseConnection(bool closeGracefully)
        {
            // Cancelling first ends the pending delay or version request in the check loop.
            this.ctsStop.Cancel();

            if (closeGracefully)
            {
                AccessClient?.Dispose();
                UpdateConnectionState(ProxyConnectionState.Disconnected);
            }
            else
            {
                UpdateConnectionState(ProxyConnectionState.LostConnection);
            }
            // Disposing at the end means every close, graceful or not, is final.
            Dispose();
        }

        /// <summary>
        ///     Starts a proxy specific task to check the 'Access' connection state.
        /// </summary>
        private async void StartConnectionCheckCycle(IAmsClient accessClient)
        {
            if (SynchronizationContext.Current != null)
            {
                // Leaves the caller's synchronization context so that the loop runs on thread-pool
                // threads.
                await Task.Delay(1).ConfigureAwait(false);
            }

            Logger.InfoFormat("Acs proxy '{0}' | Starting connection check cycle",
                Utility.GetHost(NetworkAddress));

            while (IsConnected && accessClient != null)
            {
                try
                {
                    // Cancelling ctsStop ends this wait early with an OperationCanceledException.
                    await Task.Delay(Settings.CheckConnectionTimeout, ctsStop.Token);

                    if (ctsStop.IsCancellationRequested)
                    {
                        break;
                    }

                    await accessClient.Version.GetAsync(cancellationToken: ctsStop.Token);
                }
                catch (OperationCanceledException ex)
                {
                    if (ctsStop.IsCancellationRequested)
                    {
                        break;
                    }

                    Logger.WarnFormat("Acs proxy '{0}' | Connection check cycle detected a lost connection: {1}",
                        Utility.GetHost(NetworkAddress), ex);

                    // After LostConnection, IsConnected is false, so the loop ends on its next
                    // check.
                    UpdateConnectionState(ProxyConnectionState.LostConnection);
                }
                catch (ObjectDisposedException)
                {
                    // ctsStop was disposed by Dispose; the loop ends without changing the state.
                    break;
                }
                catch (Exception ex)
                {
                    if (ExceptionHandler.IsCritical(ex))
                    {
                        throw;
                    }

                    // Attention: We experienced if log server get's out of connection, we get an 'AccessViolationException'.
                    // Because it is not documented which other exceptions can happen at this point, we catch all.
                    Logger.WarnFormat("Acs proxy '{0}' | Connection check cycle detected a connection lost: {1}",
                        Utility.GetHost(NetworkAddress), ex);

                    UpdateConnectionState(ProxyConnectionState.LostConnection);
                }
            }

            Logger.InfoFormat("Acs proxy '{0}' | Connection check cycle has been terminated | connection state '{1}'",
                Utility.GetHost(NetworkAddress), ConnectionState);
        }

        /// <summary>
        ///     Initialize all services found.
        /// </summary>
        private void InitServices()
        {
            foreach (var service in this.serviceProviderRegistry.Services )
            {
                service.Init(this);
            }
        }

        /// <summary>
        ///     Updates the connection state.
        /// </summary>
        /// <param name="connectionState">Specifies the new connection state.</param>
        private void UpdateConnectionState(ProxyConnectionState connectionState)
        {
            var oldConnectionState = ConnectionState;

            // Repeated updates with the same state are ignored, so listeners get only real
            // changes.
            if (oldConnectionState == connectionState)
            {
                return;
            }

            ConnectionState = connectionState;
            FireConnectionStateChangedEvent(oldConnectionState, connectionState);
        }

        private void FireConnectionStateChangedEvent(ProxyConnectionState oldState, ProxyConnectionState newState)
        {
            // The handler is copied first so that a subscriber removed at the same moment cannot
            // cause a null call.
            var csHandler = ConnectionStateChangeEvent;
            if (csHandler != null)
            {
                orderedExecution.Add<ProxyConnectionStateChangeEventArgs>(args => csHandler(this, args),
                    new ProxyConnectionStateChangeEventArgs(ConnectionToken, oldState, newState));
            }
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(AcsProxy));
    }
}
