/*
 * Public backup contract. It fetches, deletes and lists stored backups by name, and runs an
 * automatic backup that reports a boolean. It offers two on-demand backups taking a password and
 * user name: OnDemandBackupAsync returns nothing, while GetOnDemandBackupAsync returns a byte
 * array. Applying the retention policy returns BackupInformation entries, each paired with an
 * Exception.
 */
using System.Collections.Immutable;
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

public interface IBackupService
{
    Task<ImmutableArray<byte>> GetBackupAsync(string backupName, CancellationToken cancellationToken);

    Task DeleteBackupAsync(string backupName, CancellationToken cancellationToken);

    Task<IReadOnlyList<BackupInformation>> GetBackupsAsync(CancellationToken cancellationToken);

    Task<bool> AutomaticBackupAsync(CancellationToken cancellationToken);

    Task OnDemandBackupAsync(string password, string username, CancellationToken cancellationToken);

    Task<byte[]> GetOnDemandBackupAsync(string password, string username, CancellationToken cancellationToken);

    Task<IReadOnlyDictionary<BackupInformation, Exception>> ApplyRetentionPolicyAsync(CancellationToken cancellationToken);
}
