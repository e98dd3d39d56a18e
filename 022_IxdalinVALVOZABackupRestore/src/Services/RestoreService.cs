/*
 * Restores system data from a backup stream. The stream is read into a backup file with the given
 * password, and its data version is checked against the running system. Only a compatible backup
 * reaches the restore data provider.
 */
using Ixdalin.VALVOZA.BackupRestore.Operations;
using Ixdalin.VALVOZA.BackupRestore.Providers;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

#pragma warning disable CS9113

internal sealed class RestoreService(
    ILogger<RestoreService> logger,
    IVersionCompatibilityChecker versionCompatibilityChecker,
    IRestoreDataProvider restoreDataProvider,
    IBackupFileInterpreter backupFileInterpreter) : IRestoreService
{
    private readonly ILogger<RestoreService> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IVersionCompatibilityChecker _versionCompatibilityChecker = versionCompatibilityChecker ?? throw new ArgumentNullException(nameof(versionCompatibilityChecker));
    private readonly IRestoreDataProvider _restoreDataProvider = restoreDataProvider ?? throw new ArgumentNullException(nameof(restoreDataProvider));
    private readonly IBackupFileInterpreter _backupFileInterpreter = backupFileInterpreter ?? throw new ArgumentNullException(nameof(backupFileInterpreter));

    /// <summary>
    /// RestoreAsync is not async, so bad arguments, interpreter errors and the incompatibility
    /// exception are thrown directly from this call. Only the provider's own work comes back
    /// through the returned task.
    /// </summary>
    public Task RestoreAsync(string password, Stream backup, CancellationToken cancellationToken)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(password);
        ArgumentNullException.ThrowIfNull(backup);

        _logger.LogInformation("Reading backup file...");
        var backupFile = _backupFileInterpreter.Interpret(backup, password);
        _logger.LogInformation("Checking backup compatibility with current system version");
        // An incompatible backup stops here, before any data is restored.
        if (!_versionCompatibilityChecker.IsBackupRestorable(backupFile.BackupData))
        {
            throw new Exceptions.BackupNotCompatibleWithCurrentVersionException(
                $"Backup has version {backupFile.BackupData.Version} which is not compatible for restoration with the current system version");
        }

        _logger.LogInformation("Restoring data...");
        return _restoreDataProvider.RestoreDataAsync(backupFile.BackupData, cancellationToken);
    }
}
