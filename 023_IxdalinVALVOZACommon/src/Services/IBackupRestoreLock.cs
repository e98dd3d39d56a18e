/*
 * Coordinates backup/restore runs: RequestAsync takes a Bag and yields an IAsyncDisposable that
 * releases the hold when disposed, while the flags, a replaceable cancellation token and Cancel
 * let callers observe or stop a run.
 */
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Common.Services;
public interface IBackupRestoreLock : IDisposable
{
    /// <returns>
    /// IAsyncDisposable : to release the System
    /// </returns>
    Task<IAsyncDisposable> RequestAsync(Bag bag, CancellationToken cancellationToken);

    bool CanStart { get; }
    bool IsRunning { get; }
    bool RestoreIsRunning { get; }
    CancellationToken CancellationToken { get; }
    void UpdateCancellationToken(CancellationToken cancellationToken);
    void Cancel(TimeSpan? delay = null);
}
