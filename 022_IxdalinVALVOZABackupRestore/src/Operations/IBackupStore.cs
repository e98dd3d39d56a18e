/*
 * Storage contract for backups addressed by name. It can fetch one backup as an immutable byte
 * array, delete one, list BackupInformation entries, and save a BackupFile with a password. Every
 * call takes a cancellation token.
 */
using System.Collections.Immutable;
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Operations;

internal interface IBackupStore
{
    Task<ImmutableArray<byte>> GetBackupAsync(string backupName, CancellationToken cancellationToken);

    Task DeleteBackupAsync(string backupName, CancellationToken cancellationToken);

    Task<IReadOnlyList<BackupInformation>> GetBackupsAsync(CancellationToken cancellationToken);

    Task SaveAsync(BackupFile backupFile, string password, CancellationToken cancellationToken);
}
