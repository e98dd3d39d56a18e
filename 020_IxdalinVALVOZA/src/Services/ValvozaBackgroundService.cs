/*
 * Runs automatic synchronization in a loop for as long as the hosted service lives. Each pass asks
 * the action starter facade to begin an automatic run and publishes InProgress. It then runs every
 * registered synchronization service in a fresh child scope, releases the shared lock and tries a
 * pending automatic backup. Finally it publishes Idle and waits for the configured interval or an
 * on-demand request, whichever comes first. The shared synchronization lock links these steps: it
 * supplies the run's token, reports whether a run is active and signals on-demand requests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.VALVOZA.Common.Exceptions;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Services;
using MediatR;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Services
{
    /// <summary>
    /// Defines the <see cref="ValvozaBackgroundService" />
    /// </summary>
    internal sealed class ValvozaBackgroundService : BackgroundService
    {
        private readonly ILogger<ValvozaBackgroundService> _logger;
        /// <summary>
        /// Root scope from which each synchronization run and each configuration read opens its own
        /// child scope, so scoped services live only for that one operation.
        /// </summary>
        private readonly ILifetimeScope _lifetimeScope;
        /// <summary>
        /// Shared coordination object: it reports whether a synchronization is running, supplies
        /// the token the run uses, is released after each automatic pass, and signals on-demand
        /// requests that cut the wait short.
        /// </summary>
        private readonly ISynchronizationLock _syncLock;
        private readonly IMediator _mediator;
        private readonly IActionStarterFacade _actionStarterFacade;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValvozaBackgroundService"/> class.
        /// </summary>
        /// <param name="logger"></param>
        /// <param name="lifetimeScope"></param>
        /// <param name="synchronizationLock"></param>
        /// <param name="mediator"></param>
        /// <param name="actionStarterFacade"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public ValvozaBackgroundService
        (
            ILogger<ValvozaBackgroundService> logger,
            ILifetimeScope lifetimeScope,
            ISynchronizationLock synchronizationLock,
            IMediator mediator,
            IActionStarterFacade actionStarterFacade
        )
        {
            // Every dependency is required; a null argument fails construction with an
            // ArgumentNullException naming that parameter.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _lifetimeScope = lifetimeScope ?? throw new ArgumentNullException(nameof(lifetimeScope));
            _syncLock = synchronizationLock ?? throw new ArgumentNullException(nameof(synchronizationLock));
            _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
            _actionStarterFacade = actionStarterFacade ?? throw new ArgumentNullException(nameof(actionStarterFacade));
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // Yielding first makes ExecuteAsync hand back an incomplete task at once, so host
            // startup is not held up by the work before the first real await.
            await Task.Yield();

            // A failed initial Idle notification is only logged so the loop still starts;
            // cancellation is not caught here and ends ExecuteAsync.
            try
            {
                //Notify no synchronization after startup
                await _mediator.Publish(new SynchronizationProcessDomainEvent(SynchronizationProcessState.Idle), stoppingToken).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                _logger.LogError(ex, "Failed to notify the synchronization state.");
            }

            // Each pass is one synchronization attempt followed by the wait; the token is checked
            // only between passes.
            while (!stoppingToken.IsCancellationRequested)
            {
                await SynchronizeAsync(stoppingToken).ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        private async Task SynchronizeAsync(CancellationToken cancellationToken)
        {
            try
            {
                try
                {
                    // The start can be refused with the two exceptions handled below, a
                    // backup/restore in progress or a run already ongoing; then nothing is
                    // published as InProgress, but the finally block still notifies Idle and
                    // waits.
                    await _actionStarterFacade.StartSynchronizationAsync(SynchronizationMode.Automatic, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

                    _logger.LogInformation("Synchronization starting ...");

                    //Notify synchronization in process
                    await _mediator.Publish(new SynchronizationProcessDomainEvent(SynchronizationProcessState.InProgress), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

                    // The stopping token is handed to the lock, and the run below uses the token
                    // the lock exposes rather than the stopping token directly.
                    _syncLock.UpdateCancellationToken(cancellationToken);

                    var watch = Stopwatch.StartNew();

                    await PerformSynchronizationAsync(_syncLock.CancellationToken).ConfigureAwait(continueOnCapturedContext: false);

                    watch.Stop();

                    _logger.LogInformation("Synchronization completed. Duration: {Time}", watch.Elapsed);
                }
                catch (BackupRestoreOngoingWhenTryingStartSyncException)
                {
                    _logger.LogInformation("Synchronization could not be started because a backup/restore is in progress.");
                }
                catch (SynchronizationOngoingException)
                {
                    _logger.LogInformation("Synchronization could not be started as there is already an ongoing.");
                }
                catch (Exception ex) when (ex is TaskCanceledException || ex is OperationCanceledException)
                {
                    _logger.LogInformation("Synchronization was canceled.");

                    // Returning still runs the finally block, so the release check, the Idle
                    // notification and the sleep all happen after cancellation too.
                    return;
                }
                catch (Exception ex)
                {
                    // Any other failure is logged and swallowed so the loop goes on to the next
                    // pass.
                    _logger.LogError(ex, "Synchronization failed.");
                }
            }
            finally
            {
                // Release and the pending backup only happen while the lock reports a running
                // synchronization.
                if (_syncLock.IsSynchronizationRunning)
                {
                    _syncLock.ReleaseSynchronization(SynchronizationMode.Automatic);
                    await StartPendingAutomaticBackupAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                }

                try
                {
                    //Notify no synchronization
                    await _mediator.Publish(new SynchronizationProcessDomainEvent(SynchronizationProcessState.Idle), cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    _logger.LogError(ex, "Failed to notify the synchronization state.");
                }

                // The sleep decides when the next pass of the ExecuteAsync loop begins.
                await SynchronizationSleep(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        private async Task PerformSynchronizationAsync(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // A fresh child scope per run means the services resolved here are disposed
            // asynchronously when the method exits, whether it completes or throws.
            await using var scope = _lifetimeScope.BeginLifetimeScope();

            var contextBuilder = scope.Resolve<ISynchronizationContextBuilder>();
            var syncServices = scope.Resolve<IReadOnlyCollection<ISynchronizationService>>();
            var context = await contextBuilder.BuildAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

            // The context is built once and shared by all services, which run one after another in
            // collection order. Cancellation is checked before each, so a request stops the run at
            // the next service boundary. An exception from one service skips the rest.
            foreach (var syncService in syncServices)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await syncService.SynchronizeAsync(context, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        private async Task<SynchronizationConfiguration> GetSynchronizationConfigurationAsync(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            await using var scope = _lifetimeScope.BeginLifetimeScope();

            var syncConfigService = scope.Resolve<ISynchronizationConfigurationService>();
            // GetAsync returns a pair; only the configuration is kept and the second element is
            // discarded.
            var (configuration, _) = await syncConfigService.GetAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

            return configuration;
        }

        private async Task SynchronizationSleep(CancellationToken cancellationToken)
        {
            SynchronizationConfiguration config;
            try
            {
                config = await GetSynchronizationConfigurationAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // Settings that cannot be read (e.g. database unavailable) give the default interval.
                _logger.LogError(ex, "Failed to read the synchronization configuration.");
                // Falling back to the default keeps the loop sleeping for a sane interval instead
                // of failing the pass.
                config = SynchronizationConfiguration.Default;
            }

            // The interval is read as minutes, e.g. a value of 15 gives a 15-minute wait before
            // the next pass.
            var delay = TimeSpan.FromMinutes(config.SynchronizationInterval);

            // The linked source lets the on-demand listener be stopped after the wait without
            // cancelling the caller's token.
            using var combinedSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            var delayTask = Task.Delay(delay, cancellationToken);
            var onDemandSync = _syncLock.ListenToOnDemandSynchronizationAsync(combinedSource.Token);

            // The wait ends on whichever comes first: the interval elapsing, an on-demand request,
            // or cancellation of the delay. WhenAny does not throw for a cancelled task, so
            // shutdown returns normally here.
            await Task.WhenAny(delayTask, onDemandSync).ConfigureAwait(continueOnCapturedContext: false);

            // Cancelling the linked source stops the listener when the delay won; the caller's
            // token is left untouched.
            combinedSource.Cancel();
        }

        private async Task StartPendingAutomaticBackupAsync(CancellationToken cancellationToken)
        {
            try
            {
                await _actionStarterFacade.StartPendingAutomaticBackupAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (Exception ex)
            {
                // Backup errors are logged, not rethrown, so the caller's finally block still goes
                // on to the Idle notification and the sleep.
                _logger.LogError(ex, "Failed to call automatic backup through synchronization.");
            }
        }
    }
}
