/*
 * Lets at most one backup or restore run at a time, using a semaphore with a single slot.
 * RequestAsync waits for the slot, records the caller's bag and returns a disposable whose
 * disposal clears the bag and frees the slot. IsRunning, RestoreIsRunning and CanStart read that
 * state, and a separate token source lets Cancel stop the running holder.
 */
using Ixdalin.VALVOZA.Common.Models.BackupRestore;
using Ixdalin.VALVOZA.Common.Services;
using System.Collections.Immutable;
using System.Threading;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

internal sealed class BackupRestoreLock : IBackupRestoreLock
{
    private const int _maxCount = 1;
    private readonly SemaphoreSlim _mutexSemaphore;
    private CancellationTokenSource? _cts;
    private Bag? _bag;

    public BackupRestoreLock()
    {
        _mutexSemaphore = new SemaphoreSlim(initialCount: _maxCount, maxCount: _maxCount);
    }

    public bool IsRunning
        => _mutexSemaphore.CurrentCount < _maxCount;

    public bool RestoreIsRunning
        => IsRunning && _bag is RestoreBag;

    /// <summary>
    /// Returns CancellationToken.None until UpdateCancellationToken has created a source, and again
    /// after Dispose.
    /// </summary>
    public CancellationToken CancellationToken
        => _cts?.Token ?? CancellationToken.None;

    public async Task<IAsyncDisposable?> RequestAsync(Bag bag, CancellationToken cancellationToken)
    {
        // Set once the slot is taken, so a queued caller leaves the running holder's bag alone.
        await _mutexSemaphore.WaitAsync(cancellationToken);
        _bag = bag;
        return new Disposable(() => Release());
    }

    public bool CanStart => !IsRunning;

    public void UpdateCancellationToken(CancellationToken cancellationToken)
    {
        _cts?.Dispose();
        // The new source is linked to the given token, so either that token or Cancel cancels the
        // token handed out above. The previous source is disposed first.
        _cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
    }

    public void Cancel(TimeSpan? delay = default)
    {
        if (_cts is null)
        {
            return;
        }

        if (delay is null)
        {
            _cts.Cancel();
        }
        else
        {
            _cts.CancelAfter(delay.Value);
        }
    }

    public void Dispose()
    {
        if (_cts is not null)
        {
            _cts.Dispose();
            _cts = null;
        }

        _mutexSemaphore.Dispose();
    }

    private void Release()
    {
        _bag = null;
        _mutexSemaphore.Release();
    }
}
