using System.Collections.Concurrent;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// One lock per key, held by one caller at a time and waited for asynchronously. Releasing a key
/// that is not held throws SemaphoreFullException.
/// </summary>
internal sealed class Lock : ILock
{
    private readonly ConcurrentDictionary<string, SemaphoreSlim> _locks = new();

    public Task LockAsync(string key, CancellationToken cancellationToken)
        => _locks.GetOrAdd(key, _ => new SemaphoreSlim(1, 1)).WaitAsync(cancellationToken);

    public void Release(string key)
    {
        if (_locks.TryGetValue(key, out var semaphore))
        {
            semaphore.Release();
        }
    }

    public void Dispose()
    {
        foreach (var semaphore in _locks.Values)
        {
            semaphore.Dispose();
        }

        _locks.Clear();
    }
}
