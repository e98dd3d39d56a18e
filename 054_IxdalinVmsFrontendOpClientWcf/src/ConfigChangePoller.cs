/*
 * Polls one central server every three seconds to ask whether this client's configuration still
 * matches the server's, and reacts to the answer. The host application's Started and Stopping
 * events start and stop polling. Each poll goes through PollAsync, which guards and logs failures,
 * into CheckForConfigChangeAsync, which asks the server and hands the decoded answer to Notify.
 * Notify keeps the last seen server config id and version, updates IsConfigurationInSync and
 * raises SyncStateChanged. It may then prompt for a client restart and trigger it through the
 * restart handler.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

using Ixdalin.HostApplication.ApiHost;
using Ixdalin.Infrastructure.ArgumentGuard;
using Ixdalin.Vms.Core;
using Ixdalin.Vms.Frontend.OpClient.Communication;
using Ixdalin.Vms.Frontend.Shared.ConnectionMonitoring;
using Ixdalin.Vms.Shared.Communication.Client;
using Ixdalin.Vms.Shared.WebServices.ClientContracts;
using Ixdalin.Vms.Shared.WebServices.Contracts.ConfigActivationService;
using log4net;

#endregion

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    /// <summary>
    /// Acts as the sync monitor for one server. Parent supplies that server's display name,
    /// connection state and credential state, and Parent.Parent supplies the main server id and
    /// info used to decide whether dialogs may be shown.
    /// </summary>
    public class ConfigChangePoller : PollingSingleSiteClient<IConfigActivationServiceAsync, Vms.Shared.WebServices.Contracts.ConfigActivationService.IConfigActivationService>, IMonitorConfigurationSync
    {
        #region Event declaration

        /// <summary>
        /// Raised with null event args, so handlers must not read them. Notify raises it when the
        /// sync state is recomputed or when the client/server version equality flips.
        /// </summary>
        public event EventHandler SyncStateChanged;

        #endregion

        #region Member variables

        private static readonly ILog Logger = LogManager.GetLogger(typeof(ConfigChangePoller));

        /// <summary>
        /// Passed to the base class for both of its timing arguments.
        /// </summary>
        private static readonly TimeSpan Period = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Throttles logging of unexpected poll failures within a five-minute window; a completed
        /// poll clears what has been accumulated.
        /// </summary>
        private readonly Utilities.TraceAccumulator traceAccumulator = new Utilities.TraceAccumulator();
        private readonly TimeSpan traceAccumulatingTimeoutMinutes = TimeSpan.FromMinutes(5);

        private readonly IConfigChangeRestartHandler configChangeRestartHandler;
        private readonly IApplication application;

        /// <summary>
        /// Captured once in the constructor and never refreshed, so later credential changes do not
        /// affect the early return in Notify for enterprise access accounts.
        /// </summary>
        private readonly bool invalidUserCredentialsAtInitialization;
        private readonly bool userIsEnterpriseAccessAccount;

        private readonly Guid clientConfigId;
        /// <summary>
        /// Server config id from the last poll that reported a required sync; Notify acts only when
        /// a new poll reports a different id.
        /// </summary>
        private Guid lastServerConfigId = Guid.Empty;

        private static readonly Version NullVersion = new Version(0, 0, 0, 0);
        private Version lastServerVersion = NullVersion;

        /// <summary>
        /// Set just before a restart is requested. Nothing in this class clears it, so every later
        /// poll returns at once.
        /// </summary>
        private bool restartOrShutdownInProgress;

        #endregion

        #region Constructor

        /// <summary>
        /// The argument checks run after the base constructor has already received server and
        /// communicationClient, and communicationClient is not checked here. The Stopping handler
        /// is attached whether polling starts now or on the first Started event.
        /// </summary>
        public ConfigChangePoller(ICentralServerProxyInfo server, IConfigChangeRestartHandler configChangeRestartHandler, IApplication application, Guid configId, IClient<IConfigActivationServiceAsync> communicationClient)
            : base(server, Period, Period, communicationClient)
        {
            ArgumentGuard.VerifyNullObject(server, nameof(server));
            ArgumentGuard.VerifyNullObject(configChangeRestartHandler, nameof(configChangeRestartHandler));
            ArgumentGuard.VerifyNullObject(application, nameof(application));

            // Counts as in sync until a poll that reports a required sync shows otherwise.
            IsConfigurationInSync = true;
            this.configChangeRestartHandler = configChangeRestartHandler;
            this.application = application;
            clientConfigId = configId;

            invalidUserCredentialsAtInitialization = server.CredentialProvider.HasInvalidUserCredentials;
            if (server.CredentialProvider.Credentials.AreRemoteCredentials())
            {
                userIsEnterpriseAccessAccount = true;
            }

            // The assembly version of this library. It is sent with every check and compared with
            // ServerVersion in Notify.
            ClientVersion = Assembly.GetExecutingAssembly().GetName().Version;

            if (application.Status == ApplicationStatus.Started)
            {
                StartPolling();
            }
            else
            {
                application.Started += HandleApplicationStarted;
            }

            application.Stopping += HandleApplicationStopping;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns true for a completed check and false for a handled failure. Exceptions that
        /// ExceptionHandler.IsCritical flags pass the filter unhandled and propagate to the caller.
        /// </summary>
        protected override async System.Threading.Tasks.Task<bool> PollAsync(ISession<IConfigActivationServiceAsync> session)
        {
            try
            {
                await CheckForConfigChangeAsync(session);
                // Only a completed check, including one skipped by the guards in
                // CheckForConfigChangeAsync, resets the accumulated failure trace.
                traceAccumulator.Clear();
                return true;
            }
            catch (System.AggregateException ex)
            {
                // A failed server call arrives here wrapped in an AggregateException, because the
                // continuation in CheckForConfigChangeAsync reads previousTask.Result. Each inner
                // exception is handled on its own.
                foreach (var e in ex.InnerExceptions)
                {
                    HandleException(e);
                }
            }
            catch (Exception ex) when (!Utilities.ExceptionHandler.IsCritical(ex))
            {
                HandleException(ex);
            }

            return false;
        }

        private void HandleException(Exception exception)
        {
            // Offline symptoms are expected while polling, so they are logged at debug level only.
            // EndpointNotFoundException derives from CommunicationException, so the second test
            // covers both.
            if (exception is EndpointNotFoundException
                || exception is CommunicationException)
            {
                Logger.DebugFormat(
                    "Server \"{0}\" ({1}) seems to be offline - caught {2} with message: {3}",
                    Parent.ServerDisplayName,
                    Parent.ServerName,
                    exception.GetType().Name,
                    exception.Message);
            }
            else
            {
                var message = "Server \"" + Parent.ServerDisplayName + "\" (" + Parent.ServerName + "): Poll failed with an exception!";
                // hasToLog is the negation of AccumulateTrace's result. When it is true,
                // numNotLoggedExceptions is appended to the message: a count of 4 gives " (Issue
                // occurred 4 times since last trace)".
                var hasToLog = !traceAccumulator.AccumulateTrace("PollFailed", traceAccumulatingTimeoutMinutes, out int numNotLoggedExceptions);
                if (hasToLog)
                {
                    if (numNotLoggedExceptions > 0)
                    {
                        message += $" (Issue occurred {numNotLoggedExceptions} times since last trace)";
                    }

                    Logger.Info(message, exception);
                }
            }
        }

        private void HandleApplicationStopping(object sender, ApplicationStopEventArgs e)
        {
            // Unsubscribing first makes this handler run at most once.
            application.Stopping -= HandleApplicationStopping;

            // stop when application tells us to
            StopPolling();
        }

        private void HandleApplicationStarted(object sender, EventArgs e)
        {
            // Unsubscribing first makes this handler run at most once.
            application.Started -= HandleApplicationStarted;

            // start when application tells us they can handle it
            StartPolling();
        }

        private async System.Threading.Tasks.Task CheckForConfigChangeAsync(ISession<IConfigActivationServiceAsync> session)
        {
            // These guards return without an exception, so PollAsync counts the poll as completed.
            if (restartOrShutdownInProgress)
            {
                return;
            }

            if (Parent.ServerConnectionState == ServerConnectionState.ForcedOffline)
            {
                Logger.DebugFormat(
                    "Server \"{0}\" ({1}) is in FORCED OFFLINE mode. Don't check for new Config.",
                    Parent.ServerDisplayName,
                    Parent.ServerName);
                return;
            }

            if (Parent.HasInvalidUserCredentials)
            {
                Logger.DebugFormat(
                    "Server \"{0}\" ({1}) has invalid user credentials. Don't check for new Config.",
                    Parent.ServerDisplayName,
                    Parent.ServerName);
                return;
            }

            // Notify runs in the continuation, so PollAsync's await ends only after Notify
            // returns, including its ten-second sleep and any user prompt. If the server call
            // faulted, reading Result throws, and the exception reaches PollAsync.
            await CheckIfNewConfigAvailableAsync(session).ContinueWith(
                previousTask =>
                {
                    var (isSuccessful, restartRequired, serverConfigId, serverVersion) = previousTask.Result;
                    Notify(isSuccessful, serverVersion, serverConfigId, restartRequired);
                }, TaskContinuationOptions.RunContinuationsAsynchronously);
        }

        /// <summary>
        /// Returns false only when this server carries the main server's id but its info object is
        /// not the registered main server info. Notify then still updates the sync state but
        /// neither prompts nor restarts.
        /// </summary>
        private bool CanShowDialogs()
        {
            if (Parent.ServerId == Parent.Parent.MainServerId
                && Parent != Parent.Parent.MainServerInfo)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends clientConfigId and attaches ClientVersion under the "Version" context key. The
        /// first tuple item is true when the server says a sync is required, unconfirmed or timed
        /// out; restartRequired is true only for timed out. Failures are logged at debug level and
        /// rethrown unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task<(bool isSuccessful, bool restartRequired, Guid serverConfigId, Version serverVersion)> CheckIfNewConfigAvailableAsync(ISession<IConfigActivationServiceAsync> session)
        {
            try
            {
                var configResult = await session.CallOperationWithContextAsync(
                    proxy => IsConfigSyncRequiredAsync(proxy),
                    "Version",
                    ClientVersion.ToString());

                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat(
                        "Server \"{0}\" ({1}): ConfigSyncRequired = {2} (ClientConfigId = {3}, ServerConfigId = {4})",
                        Parent.ServerDisplayName,
                        Parent.ServerName,
                        configResult.ConfigSyncRequired,
                        clientConfigId,
                        configResult.ConfigId);
                }

                var serverConfigId = configResult.ConfigId;
                var hasNewConfiguration = configResult.ConfigSyncRequired == ConfigSyncRequired.YesNotConfirmed ||
                                configResult.ConfigSyncRequired == ConfigSyncRequired.YesTimedOut;
                var restartRequired = configResult.ConfigSyncRequired == ConfigSyncRequired.YesTimedOut;
                var serverVersion = configResult.ServerVersion;

                return (hasNewConfiguration, restartRequired, serverConfigId, serverVersion);
            }
            catch (Exception ex)
            {
                if (Logger.IsDebugEnabled)
                {
                    Logger.DebugFormat(
                        "Server \"{0}\" ({1}): call to server failed with {2}: {3}",
                        Parent.ServerDisplayName,
                        Parent.ServerName,
                        ex.GetType(),
                        ex.Message);
                }

                throw;
            }
        }

        /// <summary>
        /// isSuccessful carries the "new configuration" flag, not call success. When a sync is
        /// required, Notify continues only if the server config id differs from lastServerConfigId
        /// or the server version changed. It then recomputes IsConfigurationInSync and raises
        /// SyncStateChanged before any restart checks.
        /// </summary>
        private void Notify(bool isSuccessful, Version version, Guid serverConfigId, bool forceRestart)
        {
            if (isSuccessful)
            {
                if (!NullVersion.Equals(version))
                {
                    lastServerVersion = ServerVersion;
                    ServerVersion = version;
                }

                if (lastServerConfigId != serverConfigId)
                {
                    Logger.InfoFormat(
                        "Server \"{0}\" ({1}): Detected new configuration: ClientConfigId: {2}; ServerConfigId: {3}.",
                        Parent.ServerDisplayName,
                        Parent.ServerName,
                        clientConfigId,
                        serverConfigId);
                    lastServerConfigId = serverConfigId;
                }
                else if (!(ServerVersion ?? NullVersion).Equals(lastServerVersion))
                {
                    Logger.InfoFormat(
                        "Server \"{0}\" ({1}): Detected new ServerVersion: " +
                        "LastServerVersion: {2}; New ServerVersion: {3}; (ClientVersion: {4})",
                        Parent.ServerDisplayName,
                        Parent.ServerName,
                        lastServerVersion,
                        ServerVersion,
                        ClientVersion);
                }
                else
                {
                    return;
                }

                // Sync is judged by config id equality alone. The checks that follow only decide
                // whether to prompt and restart.
                IsConfigurationInSync = clientConfigId.Equals(serverConfigId);

                SyncStateChanged?.Invoke(this, null);

                if (!CanShowDialogs())
                {
                    return;
                }

                // Remote-credential accounts stop here if their credentials were invalid at
                // construction or the server is offline with a license failure.
                if (userIsEnterpriseAccessAccount)
                {
                    if (invalidUserCredentialsAtInitialization)
                    {
                        Logger.WarnFormat(
                            "No connection to file-transfer-service or wrong user credentials " +
                            "for server \"{0}\" ({1})! Cannot download new configuration.",
                            Parent.ServerDisplayName,
                            Parent.ServerName);
                        return;
                    }

                    if (Parent.ServerConnectionState == ServerConnectionState.OfflineLicenseFailure)
                    {
                        Logger.WarnFormat(
                            "The new configuration has a license failure for server \"{0}\" ({1})!",
                            Parent.ServerDisplayName,
                            Parent.ServerName);
                        return;
                    }
                }

                // A non-main server that is newer than this client only gets an info message. For
                // example, client 6.0 with network server 6.1 stops here; the log text gives the
                // reason as avoiding an endless restart loop.
                if (Parent.Parent.MainServerId != Parent.ServerId && version > ClientVersion)
                {
                    configChangeRestartHandler.ShowInfo(string.Format(Resources.ServerHasNewerVersionMessage, Parent.ServerDisplayName));
                    Logger.InfoFormat(
                        "NETWORK server \"{0}\" ({1}) has newer version {2} than this OpClient ({3})! " +
                        "ConfigChangePoller doesn't trigger restart in order to prevent endless-restart-loop.",
                        Parent.ServerDisplayName,
                        Parent.ServerName,
                        version,
                        ClientVersion);
                    return;
                }

                if (version < new Version(5, 5))
                {
                    Logger.InfoFormat(
                        "NETWORK server \"{0}\" ({1}) has version {2} less than 5.5. " +
                        "ConfigChangePoller doesn't trigger restart in order to prevent endless-restart-loop.",
                        Parent.ServerDisplayName,
                        Parent.ServerName,
                        version);
                    return;
                }

                // Blocks the thread running this continuation for ten seconds before the prompt.
                Thread.Sleep(TimeSpan.FromSeconds(10));

                // A timed-out sync (forceRestart) skips the user prompt; otherwise the handler's
                // answer decides.
                if (!forceRestart && !configChangeRestartHandler.IsRestartAllowed(Parent, Resources.AskUserMessage))
                {
                    Logger.InfoFormat(
                        "Server \"{0}\" ({1}): User decided not to activate the new configuration!",
                        Parent.ServerDisplayName,
                        Parent.ServerName);
                    return;
                }

                // Set before Restart so that polls arriving in the meantime return early.
                restartOrShutdownInProgress = true;
                configChangeRestartHandler.Restart(Parent, forceRestart, Resources.ConfigChangedMessage);
            }
            else
            {
                // No sync is required, so only server version changes are tracked.
                // SyncStateChanged fires only when equality with ClientVersion flips: client 6.0,
                // previous server 5.9 and new server 6.0 turn equality from false to true.
                if (!NullVersion.Equals(version))
                {
                    lastServerVersion = ServerVersion;
                    ServerVersion = version;

                    if (!ServerVersion.Equals(lastServerVersion))
                    {
                        var versionEquallyWasOld = ClientVersion.Equals(lastServerVersion);
                        var versionIsEqualNow = ClientVersion.Equals(ServerVersion);
                        Logger.InfoFormat(
                            "Server \"{0}\" ({1}): Detected new ServerVersion: " +
                            "LastServerVersion: {2}; New ServerVersion: {3}; (ClientVersion: {4}) " +
                            "==> Client/Server-Version-Equality-Change: {5}.",
                            Parent.ServerDisplayName,
                            Parent.ServerName,
                            lastServerVersion,
                            ServerVersion,
                            ClientVersion,
                            versionIsEqualNow != versionEquallyWasOld);
                        if (versionIsEqualNow != versionEquallyWasOld)
                        {
                            SyncStateChanged?.Invoke(this, null);
                        }
                    }
                }
            }
        }

        [SuppressMessage(
            "Microsoft.Usage",
            "CA2219:DoNotRaiseExceptionsInExceptionClauses",
            Justification = "No exception raised.")]
        private Task<ConfigSyncResult> IsConfigSyncRequiredAsync(IConfigActivationServiceAsync proxy)
        {
            // Adapts the proxy's Begin/End pair to a Task. The callback is empty because FromAsync
            // observes completion through the returned IAsyncResult.
            return Task<ConfigSyncResult>.Factory.FromAsync(
                proxy.BeginIsConfigSyncRequired(
                    clientConfigId,
                    (ar) => { },
                    null),
                proxy.EndIsConfigSyncRequired);
        }

        public override void SetServerConnectionState(ServerConnectionState serverConnectionState)
        {
            // nothing to do here. we are only ONLINE or OFFLINE
        }

        #endregion

        #region Properties

        public Version ClientVersion { get; }

        /// <summary>
        /// Null until the server reports a version other than 0.0.0.0.
        /// </summary>
        public Version ServerVersion { get; private set; }

        public bool IsConfigurationInSync { get; private set; }

        #endregion
    }
}
