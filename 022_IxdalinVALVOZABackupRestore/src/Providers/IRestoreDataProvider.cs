/*
 * Internal contract that asynchronously restores the given BackupData and can be cancelled.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Providers;

internal interface IRestoreDataProvider
{
    Task RestoreDataAsync(BackupData backupData, CancellationToken cancellationToken);
}
