/*
 * Coordinates start requests for synchronization and for backup/restore so that neither starts
 * while the other is running. Each public method runs its check under the shared ILock, keyed by
 * this class's name, so checks and flag updates never interleave. A check either signals the
 * synchronization lock or triggers the backup/restore notifier, or it throws an exception naming
 * the conflict. When an automatic request is refused because the other operation is running, a
 * flag records it. The StartPending methods, called later, clear that flag and retry. Restore
 * state is read straight from the backup/restore lock.
 */
using Ixdalin.VALVOZA.BackupRestore.Services;
using Ixdalin.VALVOZA.Common.Exceptions;
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Infrastructure.Services;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Common.Facades;

internal sealed class ActionStarterFacade(
    ILogger<ActionStarterFacade> logger,
    IBackupRestoreLock backupRestoreLock,
    IBackupRestoreNotifier backupRestoreNotifier,
    ISynchronizationLock synchronizationLock,
    ILock genericLock) : IActionStarterFacade, IRestoreMode
{
    private const int _maxCount = 1;
    private readonly ILogger<ActionStarterFacade> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IBackupRestoreLock _backupRestoreLock = backupRestoreLock ?? throw new ArgumentNullException(nameof(backupRestoreLock));
    private readonly IBackupRestoreNotifier _backupRestoreNotifier = backupRestoreNotifier ?? throw new ArgumentNullException(nameof(backupRestoreNotifier));
    private readonly ISynchronizationLock _synchronizationLock = synchronizationLock ?? throw new ArgumentNullException(nameof(synchronizationLock));
    private readonly ILock _lock = genericLock ?? throw new ArgumentNullException(nameof(genericLock));
    /// <summary>
    /// These flags are only read and written inside ExecuteWithLockAsync, so the shared lock guards
    /// them.
    /// </summary>
    private bool _automaticSynchronizationRequested = false;
    private bool _automaticBackupRequested = false;

    public bool RestoreIsRunning => _backupRestoreLock.RestoreIsRunning;

    public CancellationToken RestoreCancellationToken => _backupRestoreLock.CancellationToken;

    /// <summary>
    /// Refusals reach the caller as exceptions from the returned task; the boolean result is
    /// discarded.
    /// </summary>
    public Task StartSynchronizationAsync(SynchronizationMode synchronizationMode, CancellationToken cancellationToken) => ExecuteWithLockAsync(() => StartSynchronization(synchronizationMode), cancellationToken);

    public Task StartBackupRestoreAsync(Bag bag, CancellationToken cancellationToken) => ExecuteWithLockAsync(() => StartBackupRestore(bag), cancellationToken);

    /// <summary>
    /// Runs the same checks as StartBackupRestoreAsync without triggering the notifier.
    /// </summary>
    public Task ValidateBackupRestoreAsync(Bag bag, CancellationToken cancellationToken) => ExecuteWithLockAsync(() => ValidateBackupRestore(bag), cancellationToken);

    public Task StartPendingAutomaticSynchronizationAsync(CancellationToken cancellationToken) => ExecuteWithLockAsync(CheckAndStartPendingAutomaticSynchronization, cancellationToken);

    public Task StartPendingAutomaticBackupAsync(CancellationToken cancellationToken) => ExecuteWithLockAsync(CheckAndStartPendingAutomaticBackup, cancellationToken);

    private bool StartSynchronization(SynchronizationMode synchronizationMode, bool validateCooldown = true) // bool validateCooldown : true on-demand false-auto
    {
        _logger.LogInformation("Called Method for {Method}.", nameof(StartSynchronization));

        // The checks run in a fixed order: first a running backup/restore, then a running
        // synchronization, then the cooldown.
        if (_backupRestoreLock.IsRunning)
        {
            _logger.LogInformation("Synchronization cannot be started while a backup/restore is in progress.");
            // Only automatic requests are remembered for a retry; a refused on-demand request
            // simply throws.
            if (synchronizationMode.Equals(SynchronizationMode.Automatic))
            {
                _automaticSynchronizationRequested = true;
            }
            throw new BackupRestoreOngoingWhenTryingStartSyncException();
        }

        if (_synchronizationLock.IsSynchronizationRunning)
        {
            _logger.LogInformation("On-demand synchronization cannot be started because a synchronization is already ongoing.");
            throw new SynchronizationOngoingException();
        }

        // The cooldown is skipped for pending retries, which pass false here.
        if (validateCooldown)
        {
            var (canStart, waitingTime) = _synchronizationLock.CanStartSynchronization(synchronizationMode);
            if (!canStart)
            {
                _logger.LogInformation("Can't start synchronization due to cooldown period. Next available sync on demand: {TimeSpan}", waitingTime);
                throw new SynchronizationCannotBeStartedException(waitingTime);
            }
        }

        // At this point no conflict remains, so the start is handed to the synchronization lock as
        // a request.
        _synchronizationLock.RequestSynchronization(synchronizationMode);
        return true;
    }

    private bool StartBackupRestore(Bag? bag)
    {
        _logger.LogInformation("Called Method for {Method}.", nameof(StartBackupRestore));

        // ValidateBackupRestore throws on any conflict, so Trigger runs only when neither
        // operation is in progress.
        ValidateBackupRestore(bag);

        _backupRestoreNotifier.Trigger(bag);
        return true;
    }

    private bool ValidateBackupRestore(Bag? bag)
    {
        if (_synchronizationLock.IsSynchronizationRunning)
        {
            _logger.LogInformation("Backup/restore cannot be started while a synchronization is in progress.");
            // A null bag marks an automatic backup, and only that case is kept pending for a later
            // retry.
            if (bag == null)
            {
                _automaticBackupRequested = true;
            }
            throw new SynchronizationOngoingWhenTryingStartRestoreException();
        }

        if (_backupRestoreLock.IsRunning)
        {
            _logger.LogInformation("On-demand backup/restore cannot be started because it is already ongoing.");
            throw new BackupRestoreOngoingException();
        }

        return true;
    }

    private bool CheckAndStartPendingAutomaticSynchronization()
    {
        if (_automaticSynchronizationRequested)
        {
            // The flag is cleared before the retry; if that retry is refused again, the OnDemand
            // mode means the flag is not set a second time.
            _automaticSynchronizationRequested = false;
            // Signalled as on-demand: only that wakes the sleeping background service, which then
            // runs it as its automatic run. An automatic request would just hold the lock.
            StartSynchronization(SynchronizationMode.OnDemand, false);
        }

        return true;
    }

    private bool CheckAndStartPendingAutomaticBackup()
    {
        if (_automaticBackupRequested)
        {
            // Passing a null bag makes ValidateBackupRestore set the flag again if a
            // synchronization is still running, so the backup stays pending.
            _automaticBackupRequested = false;
            StartBackupRestore(null);
        }

        return true;
    }

    /// <summary>
    /// Acquires the shared lock and runs the check synchronously. The release sits in finally, so a
    /// refusal exception does not leave the lock held. If LockAsync is cancelled, nothing is
    /// released because the lock was never taken.
    /// </summary>
    private async Task<T?> ExecuteWithLockAsync<T>(Func<T> result, CancellationToken cancellationToken)
    {
        await _lock.LockAsync(nameof(ActionStarterFacade), cancellationToken);

        try
        {
            return result.Invoke();
        }
        finally
        {
            _lock.Release(nameof(ActionStarterFacade));
        }
    }
}
