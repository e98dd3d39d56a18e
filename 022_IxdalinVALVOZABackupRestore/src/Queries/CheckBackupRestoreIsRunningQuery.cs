/*
 * Answers the is-running query by reading the shared backup/restore lock and wrapping the answer
 * in a result model. The query record carries no input. Any exception while reading the lock is
 * logged and returned as a failure result instead of being thrown.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.BackupRestore.Enums;
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

/// <summary>
/// Represents a request to check if backup/restore is currently running
/// </summary>
[EmptyMediatorRequest]
public sealed record CheckBackupRestoreIsRunningQuery : IRequest<ResultModel<BackupRestoreIsRunningModel>>
{
}

internal sealed class CheckBackupRestoreIsRunningQueryHandler : IRequestHandler<CheckBackupRestoreIsRunningQuery, ResultModel<BackupRestoreIsRunningModel>>
{
    private readonly ILogger<CheckBackupRestoreIsRunningQueryHandler> _logger;
    private readonly IBackupRestoreLock _backupRestoreLock;

    public CheckBackupRestoreIsRunningQueryHandler(ILogger<CheckBackupRestoreIsRunningQueryHandler> logger, IBackupRestoreLock backupRestoreLock)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _backupRestoreLock = backupRestoreLock ?? throw new ArgumentNullException(nameof(backupRestoreLock));
    }

    /// <summary>
    /// Handle is not async, so a null request throws synchronously before the try block rather than
    /// coming back as a failure result.
    /// </summary>
    public Task<ResultModel<BackupRestoreIsRunningModel>> Handle(CheckBackupRestoreIsRunningQuery request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(CheckBackupRestoreIsRunningQueryHandler));

        try
        {
            // Restore is checked first because RestoreIsRunning already requires IsRunning. A lock
            // held with a RestoreBag gives Restore, a lock held with any other bag gives Backup,
            // and a free lock leaves null with IsRunning false.
            BackupRestoreMode? mode = null;
            if (_backupRestoreLock.RestoreIsRunning)
            {
                mode = BackupRestoreMode.Restore;
            }
            else if (_backupRestoreLock.IsRunning)
            {
                mode = BackupRestoreMode.Backup;
            }
            return Task.FromResult(ResultModel<BackupRestoreIsRunningModel>.SuccessModelResult(new BackupRestoreIsRunningModel()
            {
                IsRunning = _backupRestoreLock.IsRunning,
                RunningMode = mode
            }));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(CheckBackupRestoreIsRunningQueryHandler));
            return Task.FromResult(ResultModel<BackupRestoreIsRunningModel>.FailureModelResult(ex));
        }
    }
}
