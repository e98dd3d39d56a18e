/*
 * Runs backups and restores one at a time on a background loop. Each cycle waits until the
 * configured interval passes or a notifier hands over a bag. No bag means an automatic backup, a
 * BackupBag an on-demand backup, and a RestoreBag a restore. The facade validates the request, and
 * the lock is held while the operation runs in its own Autofac scope and publishes domain events
 * through MediatR. Every cycle, whatever its outcome, then clears the shared state and asks the
 * facade to start any pending automatic synchronization.
 */
using System.Diagnostics;
using Autofac;
using Ixdalin.VALVOZA.BackupRestore.Enums;
using Ixdalin.VALVOZA.BackupRestore.Events;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Common.Exceptions;
using Ixdalin.VALVOZA.Common.Facades;
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using Ixdalin.VALVOZA.Common.Services;
using MediatR;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Services;

internal sealed class BackupRestoreService : BackgroundService
{
    private readonly ILogger<BackupRestoreService> _logger;
    private readonly IOptionsSnapshot<BackupOptions> _options;
    private readonly ILifetimeScope _lifetimeScope;
    private readonly IBackupRestoreLock _lock;
    private readonly IBackupRestoreNotifier _notifier;
    private readonly IBackupRestoreState _state;
    private readonly IMediator _mediator;
    private readonly IActionStarterFacade _actionStarterFacade;

    public BackupRestoreService(
        ILogger<BackupRestoreService> logger,
        IOptionsSnapshot<BackupOptions> options,
        ILifetimeScope lifetimeScope,
        IBackupRestoreLock backupRestoreLock,
        IBackupRestoreNotifier backupRestoreNotifier,
        IBackupRestoreState backupRestoreState,
        IMediator mediator,
        IActionStarterFacade actionStarterFacade)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _options = options ?? throw new ArgumentNullException(nameof(options));
        _lifetimeScope = lifetimeScope ?? throw new ArgumentNullException(nameof(lifetimeScope));
        _lock = backupRestoreLock ?? throw new ArgumentNullException(nameof(backupRestoreLock));
        _notifier = backupRestoreNotifier ?? throw new ArgumentNullException(nameof(backupRestoreNotifier));
        _state = backupRestoreState ?? throw new ArgumentNullException(nameof(backupRestoreState));
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
        _actionStarterFacade = actionStarterFacade ?? throw new ArgumentNullException(nameof(actionStarterFacade));
    }

    /// <summary>
    /// Task.Yield hands control back to the host at once, so the loop does not hold up startup. The
    /// loop only ends through the stopping token, because BackupRestoreAsync catches its own
    /// exceptions.
    /// </summary>
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        await Task.Yield();
        while (!stoppingToken.IsCancellationRequested)
        {
            await BackupRestoreAsync(stoppingToken);
        }
    }

    private async Task BackupRestoreAsync(CancellationToken cancellationToken)
    {
        // The interval is read at the start of every cycle. For example, a value of 60 gives a
        // one-hour wait, after which an automatic backup runs unless a request arrived first.
        var timeSpan = TimeSpan.FromMinutes(_options.Value.WaitingTimeBetweenBackupsInMinutes);
        try
        {
            var bag = await WaitAsync(timeSpan, cancellationToken);

            await _actionStarterFacade.ValidateBackupRestoreAsync(bag, cancellationToken);

            // The releaser is disposed when the try block is left, so the lock covers
            // StartOperationAsync. It is released before the catch handlers and the finally block
            // run.
            await using var releaser = await _lock.RequestAsync(bag, cancellationToken);

            // The loop token is handed to the lock only after the lock is acquired. The operations
            // take their token from _lock.CancellationToken, not from this method's parameter.
            _lock.UpdateCancellationToken(cancellationToken);

            await StartOperationAsync(bag);
        }
        catch (SynchronizationOngoingWhenTryingStartRestoreException)
        {
            // A running synchronization or an already ongoing backup/restore only skips this
            // cycle, and the next iteration waits again.
            _logger.LogInformation("Backup/restore could not be started because a synchronization is in progress.");
        }
        catch (BackupRestoreOngoingException)
        {
            _logger.LogInformation("Backup/restore could not be started as there is already an ongoing.");
        }
        catch (OperationCanceledException)
        {
            // Cancellation from any step lands here. The while condition then stops the loop only
            // if the stopping token was the cause.
            _logger.LogInformation("Backup/restore background task is stopping.");
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Failed to create backup or restore from a backup");
        }
        finally
        {
            // This runs even when the wait produced no request or the operation failed, so the
            // mode set by StartOperationAsync does not outlive the cycle.
            _state.Clear();

            await StartPendingAutomaticSynchronizationAsync(cancellationToken);
        }
    }

    /// <summary>
    /// Chooses the operation by the bag's runtime type, and any other Bag subtype does nothing.
    /// Each branch sets the state mode first. Elapsed time is logged only when the operation
    /// returns without throwing.
    /// </summary>
    private async Task StartOperationAsync(Bag? bag)
    {
        if (bag == null)
        {
            _logger.LogInformation("Automatic backup starting ...");

            _state.Update(BackupRestoreMode.Backup);

            var stopWatch = Stopwatch.StartNew();

            await PerformAutomaticBackupAsync(_lock.CancellationToken);

            stopWatch.Stop();

            _logger.LogInformation("Automatic backup completed. Duration: {Time}", stopWatch.Elapsed);
        }
        else if (bag is BackupBag backupBag)
        {
            _logger.LogInformation("On-demand backup starting ...");

            _state.Update(BackupRestoreMode.OnDemandBackup);

            var stopWatch = Stopwatch.StartNew();

            await PerformOnDemandBackupAsync(backupBag, _lock.CancellationToken);

            stopWatch.Stop();

            _logger.LogInformation("On-demand backup completed. Duration: {Time}", stopWatch.Elapsed);
        }
        else if (bag is RestoreBag restoreBag)
        {
            _logger.LogInformation("On-demand restore starting ...");

            _state.Update(BackupRestoreMode.Restore);

            var stopWatch = Stopwatch.StartNew();

            await PerformOnDemandRestoreAsync(restoreBag, _lock.CancellationToken);

            stopWatch.Stop();

            _logger.LogInformation("On-demand restore completed. Duration: {Time}", stopWatch.Elapsed);
        }
    }

    /// <summary>
    /// Unlike the on-demand paths, no started event is published here. The completed event is
    /// published only when AutomaticBackupAsync returns true. Events carry a null user context, and
    /// every exception is rethrown after its event so the caller logs it.
    /// </summary>
    private async Task PerformAutomaticBackupAsync(CancellationToken cancellationToken)
    {
        await using var scope = _lifetimeScope.BeginLifetimeScope();

        var service = scope.Resolve<IBackupService>();

        try
        {
            if (await service.AutomaticBackupAsync(cancellationToken))
            {
                await _mediator.Publish(new BackupCompletedDomainEvent(null, false), cancellationToken);
            }
        }
        catch (Exception exception)
        {
            if (exception is OperationCanceledException)
            {
                await _mediator.Publish(new BackupCanceledDomainEvent(null, false), cancellationToken);
            }
            else
            {
                await _mediator.Publish(new BackupFailedDomainEvent(exception, null, false), cancellationToken);
            }
            throw;
        }
    }

    private async Task PerformOnDemandBackupAsync(BackupBag bag, CancellationToken cancellationToken)
    {
        await using var scope = _lifetimeScope.BeginLifetimeScope();

        var service = scope.Resolve<IBackupService>();

        try
        {
            await _mediator.Publish(new BackupStartedDomainEvent(bag.UserContext, true), cancellationToken);

            await service.OnDemandBackupAsync(bag.Password, bag.UserContext?.UserName ?? string.Empty, cancellationToken);

            await _mediator.Publish(new BackupCompletedDomainEvent(bag.UserContext, true), cancellationToken);
        }
        catch (Exception exception)
        {
            if (exception is OperationCanceledException)
            {
                await _mediator.Publish(new BackupCanceledDomainEvent(bag.UserContext, true), cancellationToken);
            }
            else
            {
                await _mediator.Publish(new BackupFailedDomainEvent(exception, bag.UserContext, true), cancellationToken);
            }
            throw;
        }
    }

    /// <summary>
    /// Follows the same pattern as the on-demand backup. Cancellation publishes a canceled event,
    /// any other exception publishes a failed event, and both are rethrown.
    /// </summary>
    private async Task PerformOnDemandRestoreAsync(RestoreBag bag, CancellationToken cancellationToken)
    {
        await using var scope = _lifetimeScope.BeginLifetimeScope();

        var service = scope.Resolve<IRestoreService>();

        try
        {
            await _mediator.Publish(new RestoreStartedDomainEvent(bag.UserContext), cancellationToken);

            await service.RestoreAsync(bag.Password, bag.BackupFile, cancellationToken);

            await _mediator.Publish(new RestoreCompletedDomainEvent(bag.UserContext), cancellationToken);
        }
        catch (Exception exception)
        {
            if (exception is OperationCanceledException)
            {
                await _mediator.Publish(new RestoreCanceledDomainEvent(bag.UserContext), cancellationToken);
            }
            else
            {
                await _mediator.Publish(new RestoreFailedDomainEvent(exception, bag.UserContext), cancellationToken);
            }
            throw;
        }
    }

    /// <summary>
    /// Races the interval against the notifier. Only the notifier wait observes the linked source,
    /// which is cancelled as soon as either task finishes. If the notifier completed successfully,
    /// its bag is returned even when the delay also finished.
    /// </summary>
    private async Task<Bag?> WaitAsync(TimeSpan delay, CancellationToken cancellationToken)
    {
        using var combinedSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        var delayTask = Task.Delay(delay, cancellationToken);

        var notificationTask = _notifier.WaitAsync(combinedSource.Token);

        await Task.WhenAny(delayTask, notificationTask);

        await combinedSource.CancelAsync();

        // A wait ended by the cancellation above (or by the stopping token) gives null: the interval
        // elapsed, and the caller's next step sees a stopping token.
        return notificationTask.IsCompletedSuccessfully ? await notificationTask : null;
    }

    /// <summary>
    /// Any exception, cancellation included, is logged and swallowed, so this call from the finally
    /// block cannot end the background loop.
    /// </summary>
    private async Task StartPendingAutomaticSynchronizationAsync(CancellationToken cancellationToken)
    {
        try
        {
            await _actionStarterFacade.StartPendingAutomaticSynchronizationAsync(cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Failed to call automatic synchronization through backup.");
        }
    }
}
