/*
 * Internal contract that asynchronously supplies BackupData and honours a cancellation token.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Providers;

internal interface IBackupDataProvider
{
    Task<BackupData> GetBackupDataAsync(CancellationToken cancellationToken);
}
