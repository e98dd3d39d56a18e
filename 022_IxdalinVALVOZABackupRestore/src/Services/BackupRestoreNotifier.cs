/*
 * Hands one bag at a time from Trigger to a WaitAsync caller. The semaphore starts empty with a
 * limit of one, so WaitAsync blocks until Trigger runs, then takes the bag and resets the field to
 * null.
 */
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using Ixdalin.VALVOZA.Common.Services;
using System.Threading;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

internal sealed class BackupRestoreNotifier : IBackupRestoreNotifier
{
    private const int _maxCount = 1;
    private readonly SemaphoreSlim _eventSemaphore;
    private Bag? _bag;

    public BackupRestoreNotifier()
    {
        _eventSemaphore = new SemaphoreSlim(initialCount: 0, maxCount: _maxCount);
    }

    public async Task<Bag?> WaitAsync(CancellationToken cancellationToken)
    {
        await _eventSemaphore.WaitAsync(cancellationToken);
        var bag = _bag;
        _bag = null;
        return bag;
    }

    public void Trigger(Bag bag)
    {
        _bag = bag;
        TriggerOnDemand();
    }

    public void Dispose()
    {
        _eventSemaphore.Dispose();
    }

    private void TriggerOnDemand()
    {
        _eventSemaphore.Release();
    }
}
