/*
 * Disposable notifier with a cancellable WaitAsync that returns an optional Bag and a Trigger that
 * takes one; the facade calls Trigger after its checks pass.
 */
using Ixdalin.VALVOZA.Common.Models.BackupRestore;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

public interface IBackupRestoreNotifier : IDisposable
{
    Task<Bag?> WaitAsync(CancellationToken cancellationToken);

    void Trigger(Bag? bag);
}
