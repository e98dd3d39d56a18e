/*
 * Declares the async entry points that start synchronization in a given mode, start or validate a
 * backup/restore described by a Bag, or start pending automatic runs; each takes a cancellation
 * token.
 */
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Common.Facades;

public interface IActionStarterFacade
{
    Task StartSynchronizationAsync(SynchronizationMode synchronizationMode, CancellationToken cancellationToken);
    Task StartBackupRestoreAsync(Bag bag, CancellationToken cancellationToken);
    Task ValidateBackupRestoreAsync(Bag bag, CancellationToken cancellationToken);
    Task StartPendingAutomaticSynchronizationAsync(CancellationToken cancellationToken);
    Task StartPendingAutomaticBackupAsync(CancellationToken cancellationToken);
}
