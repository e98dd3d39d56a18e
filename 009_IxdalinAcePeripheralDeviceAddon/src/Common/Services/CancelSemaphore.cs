namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Services;

/// <summary>
/// Only one caller holds the semaphore at a time, and each new WaitAsync cancels the token handed
/// to the previous holder, so the latest request wins.
/// </summary>
public sealed class CancelSemaphore
{
    private readonly SemaphoreSlim _semaphore = new(1);
    private readonly object _mutex = new();
    private CancellationTokenSource? _cts;

    /// <summary>
    /// The caller must call Release when done, even after cancellation, or every later WaitAsync
    /// waits forever.
    /// </summary>
    public async Task<CancellationToken> WaitAsync()
    {
        // Cancel the current operation before we start a new one.
        // This is thread-safe.
        lock (_mutex)
        {
            _cts?.Cancel();
        }
        
        // This part is fine because the rest of the code does not need to be thread-safe.
        // SemaphoreSlim is thread-safe by itself.
        await _semaphore.WaitAsync();

        // However, in case the Cancel call above slipped before the lock statement below
        // we have to acquire the mutex before we can assign the CTS for our execution.
        // Otherwise, we could dispose the CTS that is created for the next execution which will lead to a runtime exception.
        lock (_mutex)
        {
            // Runs only after the previous holder released, so its token is already cancelled or
            // finished before being disposed.
            _cts?.Dispose();
            _cts = new();
            return _cts.Token;
        }
    }

    /// <summary>
    /// Does not cancel or dispose the token; the next WaitAsync does that.
    /// </summary>
    public void Release()
        => _semaphore.Release();
}
