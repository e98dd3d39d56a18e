/*
 * Connects the operator client to a central server's data access service, authenticates there,
 * keeps the link alive by polling, and forwards typed requests to the current session.
 * SetServerConnectionState turns the client on or off and starts or stops polling. The init hook
 * authenticates asynchronously. The poll hook then fetches either the server version or session
 * notifications, maps each outcome to ConnectionState, and sends ClientInfo again whenever the
 * session's ChannelId differs from the one recorded at the last successful send.
 * authenticationResult, serverVersion, the SendClientInfo availability cache and the recorded
 * channel id are shared between synchronous callers and polling continuations. Logins against the
 * main server are serialized across all instances by a static lock and a static semaphore.
 */
using System;
using System.ComponentModel;
using System.ServiceModel.Security;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Authentication;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Net;
using Ixdalin.Utilities;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.OpClient.Wcf.DataAccess;
using Ixdalin.Vms.Frontend.Shared.ConnectionMonitoring;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.Communication.WcfClient;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;
using log4net;
using DataAccessContract = Ixdalin.Vms.Shared.WebServices.Contracts.DataAccess;
using Timer = System.Timers.Timer;
using Ixdalin.Vms.Core;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Contains methods for accessing the central server.
    /// </summary>
    public class DataAccessServiceClient : PollingSingleSiteClient<IDataAccessServiceAsync, IDataAccessServiceClient>, IMonitoredConnectionProvider, IMonitoredConnection, IDataAccessServiceClient
    {
        /// <summary>
        /// Static, so every instance logs under this type; it is also handed to the authentication
        /// exception handler so that its traces appear under the same logger.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof (DataAccessServiceClient));
        /// <summary>
        /// Passed to the base constructor as the polling period, here one second.
        /// </summary>
        private static readonly TimeSpan PollingInterval = TimeSpan.FromMilliseconds(1000d);

        // Apparently required only by TOKEN authentication (but do it always :).
        private static readonly SemaphoreSlim SemaphoreSlim = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Turns exceptions thrown during authentication into an AuthenticationResult and clears
        /// its trace accumulation after success. The constructor does not null-check it; only the
        /// static ConnectAndAuthenticate verifies it.
        /// </summary>
        private readonly IAuthenticationExceptionHandler authenticationExceptionHandler;

        public const int SendTimeoutInSeconds = 20; // ITC-3300

        /// <summary>
        /// Passed to the base constructor next to PollingInterval, here five seconds.
        /// </summary>
        private static readonly TimeSpan ConnectInterval = TimeSpan.FromSeconds(5d); // ITC-3300

        /// <summary>
        /// Last state applied by SetServerConnectionState; comparing against it makes a repeated
        /// notification of the same state do nothing.
        /// </summary>
        private volatile ServerConnectionState currentServerConnectionState;

        /// <summary>
        /// Cleared after a successful GetLoggedInUsersGroup call.
        /// </summary>
        private readonly TraceAccumulator traceAccumulator = new TraceAccumulator();
        /// <summary>
        /// Filled only by the synchronous ConnectAndAuthenticate path; the asynchronous login
        /// discards the session info it fetches.
        /// </summary>
        private AuthenticatedSessionInfo sessionInfo;
        /// <summary>
        /// Latest login outcome. It drives IsAuthenticated and IsPollingAllowed, and it decides the
        /// ConnectionState set after each successful poll.
        /// </summary>
        private AuthenticationResult authenticationResult;

        /// <summary>
        /// Changed only through the ConnectionState setter, so every change raises
        /// ConnectionStateChanged.
        /// </summary>
        private MonitoredConnectionState currentConnectionState = MonitoredConnectionState.NotAvailable;

        /// <summary>
        /// Guards only the synchronous login path; the asynchronous path uses SemaphoreSlim
        /// instead, because a C# lock cannot be held across an await.
        /// </summary>
        private static readonly object SynchObject = new object();

        /// <summary>
        /// Gets the version of the VMS server.
        /// </summary>
        public Version ServerVersion
        {
            // Null until a version poll succeeds, and reset to null each time polling is
            // initialized.
            get
            {
                return serverVersion;
            }
        }

        /// <summary>
        /// Notification handler alias
        /// </summary>
        public event EventHandler<SessionNotificationEventArgs> SessionNotificationReceived;

        /// <summary>
        /// Written by the PollVersionAsync continuation and read by PollAsync to decide which
        /// server methods may be called.
        /// </summary>
        private System.Version serverVersion;

        /// <summary>
        /// Volatile because callers set it through SessionNotificationsEnabled while polling
        /// continuations read it on other threads.
        /// </summary>
        private volatile bool sessionNotificationsEnabled;

        /// <summary>
        /// Uses a default AuthenticationExceptionHandler.
        /// </summary>
        public DataAccessServiceClient(ICentralServerProxyInfo parent, IClient<IDataAccessServiceAsync> client)
            : this(parent, client, new AuthenticationExceptionHandler())
        { }

        /// <summary>
        /// The base class receives the one-second polling period and the five-second connect
        /// interval together with the client.
        /// </summary>
        public DataAccessServiceClient(ICentralServerProxyInfo parent, IClient<IDataAccessServiceAsync> client, IAuthenticationExceptionHandler authenticationExceptionHandler)
            : base(parent, PollingInterval, ConnectInterval, client) // ITC-3300
        {
            // This check runs after the base constructor has already received the client.
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }
            
            this.authenticationExceptionHandler = authenticationExceptionHandler;
        }

        /// <summary>
        /// Closes the cached session first, then authenticates synchronously with the parent's
        /// credentials. It stores the result and the session info, updates ConnectionState, and
        /// sends ClientInfo only when the login succeeded.
        /// </summary>
        public AuthenticationResult ConnectAndAuthenticate()
        {
            // ITC-2296: Otherwise the client side would stick with the old server implementation that has been used for UseLoginConnectorConnection = True before.
            // That means the client side would not connect to a 3.10 server until the client is restarted.
            Client.CloseCachedSessionAsynchronously();

            var session = Client.Session;
            // sessionInfo is overwritten on every call and ends up null when authentication fails,
            // because the static overload sets it to null before trying.
            authenticationResult = ConnectAndAuthenticate(session, Parent.IsMainServer, authenticationExceptionHandler, Parent.Credentials, out sessionInfo);
            // This goes through the ConnectionState setter, so ConnectionStateChanged is raised
            // when the state actually changes.
            ConnectionState = MonitoredConnectionStateHelper.MapAuthenticationResultToMonitoredConnectionState(authenticationResult);
            // SendClientInfo returns without doing anything if the client has been disabled in the
            // meantime.
            if (IsAuthenticated)
            {
                SendClientInfo();
            }
            return authenticationResult;
        }

        #region Authorization

        /// <summary>
        /// Collects the machine's identity for the server. Addresses that
        /// Network.IsLocalHostAddress accepts are dropped, so a machine whose every address is
        /// local-host sends an empty array.
        /// </summary>
        private ClientInfo GetClientInfo()
        {
            var localNetworkAddresses = Network.GetLocalNetworkAdressList().Where(adr => !Network.IsLocalHostAddress(adr)).ToArray();
            var applicationInfo = GetApplicationInfo();
            var assemblyInfo = GetAssemblyInfo();

            return new ClientInfo
            {
                ComputerName = Environment.MachineName,
                DnsHostName = Network.HostName,
                DomainName = Network.DomainName,
                LocalNetworkAddresses = localNetworkAddresses,
                IsSshConnection = Parent.IsSshConnection,
                TimeZoneId = TimeZoneInfo.Local.Id,
                CultureName = System.Globalization.CultureInfo.CurrentCulture.Name,
                ApplicationInfo = applicationInfo,
                AssemblyInfo = assemblyInfo
            };
        }

        /// <summary>
        /// Synchronous path used right after a successful ConnectAndAuthenticate.
        /// </summary>
        private void SendClientInfo()
        {
            var clientInfo = GetClientInfo();
            SendClientInfo(clientInfo);
        }

        /// <summary>
        /// Reads version data from the current process's main module and disposes both the Process
        /// and the ProcessModule afterwards. Returns null when no main module is available, so
        /// ClientInfo.ApplicationInfo may be null.
        /// </summary>
        private static ApplicationInfo GetApplicationInfo()
        {
            using (Process currentProzess = Process.GetCurrentProcess())
            {
                using (ProcessModule module = currentProzess.MainModule)
                {
                    if (module == null)
                    {
                        Logger.Warn("Could not get MainModule of current process; returning null.");
                        return null;
                    }

                    FileVersionInfo fileVersion = module.FileVersionInfo;
                    return new ApplicationInfo
                    {
                        ModuleName = module.ModuleName,
                        OriginalFileName = fileVersion.OriginalFilename,
                        FileVersion = fileVersion.FileVersion,
                        FileDescription = fileVersion.FileDescription,
                        ProductName = fileVersion.ProductName,
                        ProductVersion = fileVersion.ProductVersion,
                        CompanyName = fileVersion.CompanyName
                    };
                }
            }
        }

        /// <summary>
        /// Describes the assembly that contains this class, which is not necessarily the
        /// application's entry assembly. Each attribute is optional; a missing one yields null
        /// through the ?. operator.
        /// </summary>
        private static AssemblyInfo GetAssemblyInfo()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = assembly.GetName();

            return new AssemblyInfo
            {
                Name = assemblyName.Name,
                Version = assemblyName.Version,
                Title = GetFirstCustomAttributeOfType<AssemblyTitleAttribute>(assembly)?.Title,
                Description = GetFirstCustomAttributeOfType<AssemblyDescriptionAttribute>(assembly)?.Description,
                ProductName = GetFirstCustomAttributeOfType<AssemblyProductAttribute>(assembly)?.Product,
                CompanyName = GetFirstCustomAttributeOfType<AssemblyCompanyAttribute>(assembly)?.Company,
                FileVersion = GetFirstCustomAttributeOfType<AssemblyFileVersionAttribute>(assembly)?.Version,
                InformationalVersion = GetFirstCustomAttributeOfType<AssemblyInformationalVersionAttribute>(assembly)?.InformationalVersion
            };
        }

        /// <summary>
        /// Returns null when the attribute is absent, because FirstOrDefault on reference types
        /// gives null. Inherited attributes are included.
        /// </summary>
        private static AttributeType GetFirstCustomAttributeOfType<AttributeType>(Assembly assembly)
        {
            return assembly.GetCustomAttributes(typeof(AttributeType), /*inherit*/ true).Cast<AttributeType>().FirstOrDefault();
        }

        /// <summary>
        /// Returns null whenever the server call fails with an exception that the private overload
        /// handles.
        /// </summary>
        public AuthenticationGroupEntity GetLoggedInUsersGroup()
        {
            var session = Client.Session;
            return GetLoggedInUsersGroup(session);
        }

        #endregion

        /// <summary>
        /// Tries to connect and authenticate with the given session.
        /// </summary>
        public static AuthenticationResult ConnectAndAuthenticate(ISession<IDataAccessServiceAsync> session, bool isMainServer, IAuthenticationExceptionHandler authenticationExceptionHandler, UserCredentials credentials, out AuthenticatedSessionInfo authenticatedSessionInfo)
        {
            // A null session or handler is rejected before any server call. The credentials are
            // not checked; they are passed to the handler only on failure.
            ArgumentGuard.VerifyNullObject(session, "session");
            ArgumentGuard.VerifyNullObject(authenticationExceptionHandler, "authenticationExceptionHandler");

            // Assigned up front so the out parameter is definitely set and stays null when the
            // call throws.
            authenticatedSessionInfo = null;
            try
            {
                // Success means only that GetAuthenticatedSessionInfo returned without throwing; a
                // null session info still counts as Success.
                authenticatedSessionInfo = ExecuteLoginScopeSection(() => session.CallOperation(proxy => proxy.GetAuthenticatedSessionInfo()), isMainServer);
                authenticationExceptionHandler.ClearTraceAccumulation();
                return AuthenticationResult.Success;
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                AuthenticationResult authenticationResult;
                // Critical exceptions are excluded by the filter and propagate. Every other
                // exception becomes whatever result the handler derives from it and the
                // credentials.
                authenticationResult = authenticationExceptionHandler.GetAuthenticationResult(e, session, credentials, Logger, "ConnectAndAuthenticate");
                return authenticationResult;
            }
        }

        /// <summary>
        /// Asynchronous variant that takes the main-server flag and credentials from Parent. It
        /// discards the fetched session info, so sessionInfo is not updated, and it does not store
        /// the result; InitPollingAsync does that.
        /// </summary>
        public async Task<AuthenticationResult> ConnectAndAuthenticateAsync(ISession<IDataAccessServiceAsync> session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            try
            {
                await ExecuteLoginScopeSectionAsync(async () => await session.CallOperationAsync(async proxy => await proxy.GetAuthenticatedSessionInfoAsync()), Parent.IsMainServer);
                authenticationExceptionHandler.ClearTraceAccumulation();
                return AuthenticationResult.Success;
            }
            catch (Exception e) when(!ExceptionHandler.IsCritical(e))
            {
                AuthenticationResult authenticationResult;
                authenticationResult = authenticationExceptionHandler.GetAuthenticationResult(e, session, Parent.Credentials, Logger, "ConnectAndAuthenticateAsync");
                return authenticationResult;
            }
        }

        /// <summary>
        /// For servers other than the main server the action runs directly, with no scope and no
        /// serialization. For the main server it waits for the static semaphore and runs inside a
        /// PvcLocalClientLoginScope.
        /// </summary>
        private static async Task<AuthenticatedSessionInfo> ExecuteLoginScopeSectionAsync(Func<Task<AuthenticatedSessionInfo>> action, bool isMainServer)
        {
            if (!isMainServer)
            {
                return await action();
            }

            // WaitAsync has no timeout, so a login that never completes holds up every later
            // asynchronous main-server login.
            await SemaphoreSlim.WaitAsync();
            try
            {
                // The using block sits inside the try, so the scope is disposed before the
                // semaphore is released, even when the action throws.
                using (new PvcLocalClientLoginScope(AuthApplicationType.OperatorClient))
                {
                    return await action();
                }
            }
            finally
            {
                SemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Synchronous counterpart that uses the SynchObject lock in place of the semaphore.
        /// </summary>
        private static AuthenticatedSessionInfo ExecuteLoginScopeSection(Func<AuthenticatedSessionInfo> action, bool isMainServer)
        {
            if (!isMainServer)
            {
                return action();
            }

            lock (SynchObject)
            {
                using (new PvcLocalClientLoginScope(AuthApplicationType.OperatorClient))
                {
                    return action();
                }
            }
        }

        /// <summary>
        /// Does nothing while the client is disabled. The channel id is recorded only when
        /// TryCallOperation reports success, so PollAsync retries the send on a later poll until
        /// one succeeds.
        /// </summary>
        private void SendClientInfo(ClientInfo clientInfo)
        {
            if (!IsClientEnabled)
            {
                return;
            }

            var session = Client.Session;
            if (session.TryCallOperation(proxy => proxy.SendClientInfo(clientInfo)))
            {
                channelIdOfLastSendClientInfo = session.ChannelId;
            }
        }

        private async Task SendClientInfoAsync(ClientInfo clientInfo)
        {
            if (!IsClientEnabled)
            {
                return;
            }

            var session = Client.Session;
            // The channel id is read from the same session object the call went through, after its
            // success flag is known.
            await session.TryCallOperationAsync(proxy => proxy.SendClientInfoAsync(clientInfo)).ContinueWith(
                async (task) =>
                {
                    if (await task)
                    {
                        channelIdOfLastSendClientInfo = session.ChannelId;
                    }
                },
                TaskContinuationOptions.RunContinuationsAsynchronously);
        }

        /// <summary>
        /// Returns null on any handled failure. Timeouts, security, communication, disabled-client
        /// and authentication errors are logged only at debug level, while target-invocation and
        /// other non-critical errors go to the handler.
        /// </summary>
        private AuthenticationGroupEntity GetLoggedInUsersGroup(ISession<IDataAccessServiceAsync> session)
        {
            AuthenticationGroupEntity group = null;
            try
            {
                group = session.CallOperation(proxy => proxy.GetLoggedInUsersGroup());
                // The accumulated traces are cleared only after the call succeeded.
                if (traceAccumulator != null)
                {
                    traceAccumulator.Clear();
                }
            }
            catch (TargetInvocationException invocationException)
            {
                authenticationExceptionHandler.TraceTargetInvocationException(invocationException, Logger, GetType(), "GetLoggedInUsersGroup");
            }
            catch (TimeoutException ex)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat("Call failed with TimeOutException. Message: {0}", ex.Message);
                }
            }
            catch (MessageSecurityException e)
            {
                // This clause must stay ahead of the CommunicationException clause because
                // MessageSecurityException derives from it; reordering them would not compile.
                if (Logger.IsDebugEnabled)
                {
                    var innerExceptionMessage = e.InnerException?.Message;
                    var innerExceptionType = e.InnerException?.GetType().Name;
                    Logger.DebugFormat("Call failed with MessageSecurityException. InnerException: {0} - Message: {1}", innerExceptionType, innerExceptionMessage);
                }
            }
            catch (CommunicationException ex)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat("Call failed with CommunicationException. Message: {0}", ex.Message);
                }
            }
            catch (ClientDisabledException)
            {
                Logger.Debug("Operation was called while the client was disabled.");
            }
            catch (AuthenticationException authEx)
            {
                if (Logger.IsDebugEnabled)
                {
                    // When the inner exception is a MessageSecurityException, the log reports that
                    // exception's own inner exception. For example, Authentication →
                    // MessageSecurity → X logs X's type and message.
                    if (authEx.InnerException is MessageSecurityException msgEx)
                    {
                        var innerExceptionMessage = msgEx.InnerException?.Message;
                        var innerExceptionType = msgEx.InnerException?.GetType().Name;
                        
                        Logger.DebugFormat("Call failed with AuthenticationException. InnerException: Type: {0} - Message: {1}", innerExceptionType, innerExceptionMessage);
                    }
                    else
                    {
                        var innerExceptionMessage = authEx.InnerException?.Message;
                        var innerExceptionType = authEx.InnerException?.GetType().Name;
                        
                        Logger.DebugFormat("Call failed with AuthenticationException; Message: {0} | InnerException: Type: {1} - Message: {2}",
                            authEx.Message, innerExceptionType, innerExceptionMessage);                        
                    }
                }
            }
            catch (Exception e) when (!ExceptionHandler.IsCritical(e))
            {
                // Critical exceptions are excluded by the filter and propagate to the caller.
                authenticationExceptionHandler.TraceWarning("CallFailed", "Call failed with an exception.", Logger, GetType(), "GetLoggedInUsersGroup", e);
            }
            // Still null if any catch clause ran.
            return group;
        }

        /// <summary>
        /// True only for AuthenticationResult.Success; any other result, including a connection
        /// failure, means false.
        /// </summary>
        public bool IsAuthenticated
        {
            get
            {
                return authenticationResult == AuthenticationResult.Success;
            }
        }

        /// <summary>
        /// Set only by the synchronous ConnectAndAuthenticate; null after a failed login there.
        /// </summary>
        public AuthenticatedSessionInfo AuthenticatedSessionInfo
        {
            get
            {
                return sessionInfo;
            }
        }

        #region Monitor Logic

        /// <summary>
        /// Returns true only when the asynchronous login succeeded. It returns false when polling
        /// is not allowed (and stops polling), when an SSH connection is required but not up, or
        /// when the login failed.
        /// </summary>
        protected override async Task<bool> InitPollingAsync(ISession<IDataAccessServiceAsync> session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            // Cleared so that a new connection detects the server version and SendClientInfo
            // support again.
            serverVersion = null;
            isSendClientInfoMethodAvailable = null;
            if (Logger.IsDebugEnabled)
            {
                Logger.DebugFormat("Server '{0}': Trying to connect to IDataAccessService with LogId: {1}", Parent.ServerName, session.LogId);
            }

            if (IsPollingAllowed(authenticationResult))
            {
                if (Parent.IsSshConnection && !Parent.IsSshClientConnected)
                {
                    // There is no SSH SSL connection while trying to connect.
                    // Therefore datagram sockets cannot be established.
                    // ==> do not start polling yet!
                    return false;
                }

                await ConnectAndAuthenticateAsync(session).ContinueWith(
                    task =>
                    {
                        if (!IsClientEnabled)
                        {
                            return;
                        }

                        // Reading Result here does not block, because the antecedent has
                        // completed. ConnectAndAuthenticateAsync catches non-critical exceptions,
                        // so only a critical one would surface here, wrapped in an
                        // AggregateException.
                        authenticationResult = task.Result;

                        MonitoredConnectionState newConnectionState = MonitoredConnectionStateHelper.MapAuthenticationResultToMonitoredConnectionState(authenticationResult);
                        ConnectionState = newConnectionState;
                    },
                    TaskContinuationOptions.RunContinuationsAsynchronously
                );
            
                // If the client was disabled during the login, the continuation skipped its
                // assignment, so this tests the previous result.
                if (authenticationResult == AuthenticationResult.Success)
                {
                    return true;
                }
            }
            else
            {
                Logger.InfoFormat("Server '{0}': Stopped trying to connect to IDataAccessService because AuthenticationResult is {1}", Parent.ServerName, authenticationResult);
                // authenticationResult keeps its value, so IsPollingAllowed keeps rejecting it
                // until a new login result is stored.
                StopPolling();
            }

            return false;
        }

        /// <summary>
        /// For TokenExpired, polling continues only when the current credentials are
        /// TokenCredentials; other credential types stop it. UserCancelled and UserDenied stop it.
        /// Every other result, including connection failures, allows another attempt.
        /// </summary>
        protected bool IsPollingAllowed(AuthenticationResult result)
        {
            switch (result)
            {
                case AuthenticationResult.TokenExpired:
                    return Parent.CredentialProvider.Credentials is TokenCredentials;
                case AuthenticationResult.UserCancelled:
                case AuthenticationResult.UserDenied:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Starts at 0, so the first poll that sees a non-zero ChannelId sends ClientInfo. Example:
        /// recorded 0, session 7 → send, and on success 7 is recorded.
        /// </summary>
        private long channelIdOfLastSendClientInfo;
        /// <summary>
        /// Null means support for SendClientInfo has not been determined for the current server
        /// version.
        /// </summary>
        private bool? isSendClientInfoMethodAvailable;

        protected override async Task<bool> PollAsync(ISession<IDataAccessServiceAsync> session)
        {
            bool isPollSuccessful;
            // Notifications are polled only when the already known server version supports
            // GetSessionNotifications and the feature is enabled. Otherwise the version poll runs,
            // and it is the only step that fills serverVersion.
            if (MinVersion.IsMethodAvailable<IDataAccessService>("GetSessionNotifications", serverVersion) && sessionNotificationsEnabled)
            {
                isPollSuccessful = await PollSessionNotificationsAsync(session);
            }
            else
            {
                isPollSuccessful = await PollVersionAsync(session);
            }

            // A null version means no version poll has succeeded yet, so the availability cache is
            // dropped and the ClientInfo step is skipped.
            if (serverVersion == null)
            {
                // For some reason polling does not succeed, POLLING CLIENT...
                isSendClientInfoMethodAvailable = null;
                return isPollSuccessful;
            }

            // BRS-6447: The polling client may not be closed, when it's time to call SendClientInfo
            if (!IsClientEnabled)
            {
                return isPollSuccessful;
            }

            // Computed lazily here as well because the notification path never refreshes the
            // cache.
            if (!isSendClientInfoMethodAvailable.HasValue)
            {
                isSendClientInfoMethodAvailable = MinVersion.IsMethodAvailable<IDataAccessService>("SendClientInfo", serverVersion);
            }

            // Detect a change of ChannelId, perhaps the client has reconnected --> send ClientInfo again.
            if (isSendClientInfoMethodAvailable == true && session.ChannelId != channelIdOfLastSendClientInfo)
            {
                Logger.InfoFormat("The change of the ChannelId from {0} to {1} indicates that the client has reconnected; going to send ClientInfo.", channelIdOfLastSendClientInfo, session.ChannelId);
                // Built fresh each time, so addresses and culture reflect the moment of
                // reconnection.
                var clientInfo = GetClientInfo();
                await SendClientInfoAsync(clientInfo);
            }

            return isPollSuccessful;
        }

        /// <summary>
        /// Fetches the server version through TryCallOperationAsync and reads its success flag and
        /// result. On success it stores the version, recomputes SendClientInfo support and maps
        /// authenticationResult to ConnectionState; on failure it clears the cache and sets
        /// NotAvailable.
        /// </summary>
        protected async Task<bool> PollVersionAsync(ISession<IDataAccessServiceAsync> session)
        {
            ArgumentGuard.VerifyNullObject(session, "session");

            bool serverCallSucceeded = false;
            await session.TryCallOperationAsync(async proxy => await proxy.GetVersionAsync(), /*initAndReturnOnFailure*/ null).ContinueWith(
                async (task) =>
                {
                    // While the client is disabled, nothing is updated and false is returned.
                    if (!IsClientEnabled)
                    {
                        return;
                    }

                    var result =  await task;
                    serverCallSucceeded = result.Success;
                    serverVersion = result.Result;
                    isSendClientInfoMethodAvailable = (serverCallSucceeded && serverVersion != null) ? MinVersion.IsMethodAvailable<IDataAccessService>("SendClientInfo", serverVersion) : (bool?)null;
                    // Example: the call succeeds with authenticationResult Success → the state
                    // mapped from Success; the call fails → NotAvailable whatever the login result
                    // was.
                    ConnectionState = serverCallSucceeded ? MonitoredConnectionStateHelper.MapAuthenticationResultToMonitoredConnectionState(authenticationResult) : MonitoredConnectionState.NotAvailable;
                },
                TaskContinuationOptions.RunContinuationsAsynchronously
            );

            return serverCallSucceeded;
        }

        /// <summary>
        /// Each notification is raised through BeginInvoke on a thread-pool thread with a no-op
        /// callback. Handlers therefore run concurrently, their order is not guaranteed, and
        /// exceptions from them are not observed here. Each subscribed handler is invoked
        /// separately, since BeginInvoke requires a single-target delegate.
        /// </summary>
        protected async Task<bool> PollSessionNotificationsAsync(ISession<IDataAccessServiceAsync> session)
        {
            ArgumentGuard.VerifyNullObject(session, "session");

            // Unlike PollVersionAsync, this leaves serverVersion and the SendClientInfo cache
            // untouched.
            bool serverCallSucceeded = false;
            await session.TryCallOperationAsync(async proxy => await proxy.GetSessionNotificationsAsync(), /*initAndReturnOnFailure*/ null).ContinueWith(
                async (task) =>
                {
                    if (!IsClientEnabled)
                    {
                        return;
                    }

                    var result = await task;
                    serverCallSucceeded = result.Success;
                    ConnectionState = serverCallSucceeded ? MonitoredConnectionStateHelper.MapAuthenticationResultToMonitoredConnectionState(authenticationResult) : MonitoredConnectionState.NotAvailable;

                    // Every notification goes to every handler. Example: 3 notifications and 2
                    // handlers → 6 BeginInvoke calls, each with its own
                    // SessionNotificationEventArgs.
                    if (SessionNotificationReceived != null && result.Result != null)
                    {
                        foreach (var notification in result.Result)
                        {
                            // The invocation list is read again for each notification, so
                            // subscription changes during the loop affect later notifications. The
                            // ?? covers the last handler unsubscribing after the null check above.
                            foreach (EventHandler<SessionNotificationEventArgs> handler in SessionNotificationReceived?.GetInvocationList() ?? new Delegate[0])
                            {
                                handler.BeginInvoke(this, new SessionNotificationEventArgs(notification), ar => { }, null);
                            }
                        }
                    }
                },
                TaskContinuationOptions.RunContinuationsAsynchronously
            );

            return serverCallSucceeded;
        }

        #endregion <Monitor Logic>

        /// <summary>
        /// Called only from the ConnectionState setter. Handlers run synchronously on the setting
        /// thread, which may be a polling continuation's thread-pool thread.
        /// </summary>
        private void NotifyConnectionStateChange()
        {
            ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sorts server states into three groups: states that enable the client and start polling,
        /// the connecting state, and states that stop polling and disable the client. Each group
        /// acts only when the state differs from the last one applied; any other enum value throws.
        /// </summary>
        public override void SetServerConnectionState(ServerConnectionState serverConnectionState)
        {
            switch (serverConnectionState)
            {
                // Connect to the server

                case ServerConnectionState.LoginLoipCredentialsRequired:
                case ServerConnectionState.CentralServerConnectionClosedInitiatedByUser:
                case ServerConnectionState.CentralServerConnectionClosedByDomainIncompatibility:
                case ServerConnectionState.CentralServerConnectionClosedByServerIncompatibility:
                case ServerConnectionState.CentralServerSecureConnectionClosedByAuthenticationFailure:
                case ServerConnectionState.CentralServerSecureConnectionClosedByAuthenticationExpiration:
                case ServerConnectionState.CentralServerConnectionConnected:
                case ServerConnectionState.CentralServerConnectionClosedByNetworkFailure:
                case ServerConnectionState.LoginInformation:
                case ServerConnectionState.LoginInformationNoDOMLoggedInUsers:
                case ServerConnectionState.LoginInformationSshAlreadyUsed:
                {
                    if (currentServerConnectionState != serverConnectionState)
                    {
                        Logger.DebugFormat("Server {0}: change of ServerConnectionState: {1} --> {2}; ==> IsClientEnabled = true.",
                            Parent.ServerName, currentServerConnectionState, serverConnectionState);
                        currentServerConnectionState = serverConnectionState;
                        // Enabled before StartPolling so that polling continuations, which check
                        // IsClientEnabled, do not exit early.
                        IsClientEnabled = true;
                        StartPolling();
                    }
                }
                break;

                case ServerConnectionState.CentralServerConnectionConnecting:
                {
                    if (currentServerConnectionState != serverConnectionState)
                    {
                        Logger.DebugFormat("Server {0}: change of ServerConnectionState: {1} --> {2}; ==> IsClientEnabled = true.",
                            Parent.ServerName, currentServerConnectionState, serverConnectionState);
                        currentServerConnectionState = serverConnectionState;

                        // The monitored state is reset to NotAvailable before the state is passed
                        // on to the base implementation.
                        ConnectionState = MonitoredConnectionState.NotAvailable;
                        base.SetServerConnectionState(serverConnectionState);
                    }
                }
                break;

                // Do not attempt to connect to the server

                // Intentionally disabled by user or because an error occurred and the user has to start the connection procedure manually
                case ServerConnectionState.CentralServerConnectionDisconnectedInitiatedByUser:
                case ServerConnectionState.LoginLoipNoConnection:
                case ServerConnectionState.LoginInformationWrongLicenseFile:
                case ServerConnectionState.LoginInformationSshWrongHandshakeRequest:
                {
                    if (currentServerConnectionState != serverConnectionState)
                    {
                        Logger.DebugFormat("Server '{0}': change of ServerConnectionState: {1} --> {2}; ==> IsClientEnabled = false.",
                            Parent.ServerName, currentServerConnectionState, serverConnectionState);
                        // Polling is stopped before the client is marked disabled.
                        StopPolling();
                        currentServerConnectionState = serverConnectionState;
                        IsClientEnabled = false;
                    }
                }
                break;

                default:
                    // Covers every ServerConnectionState value not listed above, so a newly added
                    // value must be placed in one of the groups.
                    throw new InvalidEnumArgumentException("serverConnectionState", (int)serverConnectionState, typeof(ServerConnectionState));
            }
        }

        /// <summary>
        /// Only starts polling; it does not set IsClientEnabled, which stays as
        /// SetServerConnectionState last left it.
        /// </summary>
        public void ConnectAsynchronously()
        {
            StartPolling();
        }

        /// <summary>
        /// Delegates to the base class's method-support check for the DataAccess service.
        /// </summary>
        public bool IsGetDeviceTypeInfosAvailable()
        {
            return IsMethodSupported("GetDeviceTypeInfos", "DataAccess");
        }

        /// <summary>
        /// The client is its own monitor because it implements IMonitoredConnection.
        /// </summary>
        public IMonitoredConnection GetConnectionMonitor()
        {
            return this;
        }

        public MonitoredConnectionState ConnectionState
        {
            get
            {
                return currentConnectionState;
            }
            private set
            {
                // Setting the same value again raises no event.
                if (currentConnectionState != value)
                {
                    Logger.DebugFormat("Server '{0}': MonitoredConnectionState changes: {1} --> {2}", Parent.ServerName, currentConnectionState, value);
                    currentConnectionState = value;
                    NotifyConnectionStateChange();
                }
            }
        }

        public event EventHandler ConnectionStateChanged;

        public string DebugName
        {
            get
            {
                return "DataAccessService";
            }
        }

        /// <summary>
        /// Returns as soon as polling has started, before any connection exists.
        /// </summary>
        public void Connect()
        {
            ConnectAsynchronously();
        }

        /// <summary>
        /// Failure is not reported: the caller gets whatever TryCallOperation left in result.
        /// </summary>
        public T Request<T>(Func<IDataAccessService, T> function)
        {
            T result;
            TryRequest(function, out result);
            return result;
        }

        public bool TryRequest<T>(Func<IDataAccessService, T> function, out T result)
        {
            return Client.Session.TryCallOperation(function, out result);
        }

        /// <summary>
        /// When the call itself fails, the method returns ConnectionFailure with empty group and
        /// permission-group ids. Otherwise the server's result is converted to the core
        /// AuthenticationResult together with the returned ids.
        /// </summary>
        public OpClientValidationResult ValidateCredentials(UserCredentials credentials, AuthApplicationType authApplicationType)
        {
            ValidationResult result;
            if (!Client.Session.TryCallOperation(
                proxy =>
                    proxy.ValidateCredentials(
                        AuthenticationTypeConverter.ConvertToWcf(credentials),
                        AuthenticationTypeConverter.Convert(authApplicationType),
                        0),
                null,
                out result))
            {
                return new OpClientValidationResult(AuthenticationResult.ConnectionFailure, Guid.Empty, Guid.Empty);
            }

            return new OpClientValidationResult(
                AuthenticationTypesHelper.ConvertToCoreAuthenticationResult(result.Result),
                result.GroupId,
                result.PermissionGroupId);
        }

        /// <summary>
        /// Like Request, this and the following lookups drop the success flag and return whatever
        /// TryCallOperation left in result.
        /// </summary>
        public DeviceTypeInfo[] GetDeviceTypeInfos(string[] deviceTypeIds)
        {
            DeviceTypeInfo[] result;
            Client.Session.TryCallOperation(proxy => proxy.GetDeviceTypeInfos(deviceTypeIds), out result);
            return result;
        }

        public DeviceTypeInfo GetDeviceTypeInfo(Guid objectId)
        {
            DeviceTypeInfo result;
            Client.Session.TryCallOperation(proxy => proxy.GetDeviceTypeInfoByDeviceId(objectId), out result);
            return result;
        }

        public DataAccessContract.Entity[] GetEntitiesByLogicalNumbers(int[] logicalNumbers, int entityType)
        {
            DataAccessContract.Entity[] result;
            Client.Session.TryCallOperation(proxy => proxy.GetEntitiesByLogicalNumbers(logicalNumbers, entityType), out result);
            return result;
        }

        public Guid[] GetIdsOfAssociatedLogicalTreeItems(Guid entityId)
        {
            Guid[] result;
            Client.Session.TryCallOperation(proxy => proxy.GetIdsOfAssociatedLogicalTreeItems(entityId), out result);
            return result;
        }

        public DataAccessContract.Entity[] GetEntitiesByIds(Guid[] entityIds)
        {
            DataAccessContract.Entity[] result;
            Client.Session.TryCallOperation(proxy => proxy.GetEntitiesByIds(entityIds), out result);
            return result;
        }

        /// <summary>
        /// Uses CallOperation rather than TryCallOperation, so a failed call is not turned into a
        /// default value here.
        /// </summary>
        public bool IsFeatureLicensed(string featureName)
        {
            return Client.Session.CallOperation(pr => pr.IsFeatureLicensed(featureName));
        }

        /// <summary>
        /// Takes effect on the next poll, and only if the known server version supports
        /// GetSessionNotifications.
        /// </summary>
        public bool SessionNotificationsEnabled
        {
            get
            {
                return sessionNotificationsEnabled;
            }

            set
            {
                sessionNotificationsEnabled = value;
            }
        }
    }
}
