/*
 * Coordinates synchronization runs with two single-slot semaphores. One acts as a mutex held while
 * an automatic run is active; the other is a signal that wakes a listener when an on-demand run is
 * requested. The request, release and availability calls share the current mode, a cooldown
 * timestamp and a linked cancellation source. After an on-demand run is released, further
 * on-demand starts are refused until the configured cooldown has passed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Models;
using Ixdalin.VALVOZA.Models.Enums;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

internal sealed class SynchronizationLock : ISynchronizationLock, IDisposable {
    private const int MaxCount = 1;
    private readonly SemaphoreSlim _eventBasedSemaphore;
    private readonly SemaphoreSlim _mutexBaseSemaphore;
    private readonly SynchronizationOptions _synchronizationOptions;
    private SynchronizationMode _currentSynchronizationMode;

    private CancellationTokenSource? _cts;
    private DateTimeOffset _nextPossibleManualTrigger;

    public SynchronizationLock(IOptionsSnapshot<SynchronizationOptions> synchronizationOptions) {
        // Options are read once here, so the cooldown stays fixed for this instance's lifetime.
        _synchronizationOptions = synchronizationOptions.Value ?? throw new ArgumentException("Value cannot be null.", nameof(synchronizationOptions));
        // Starts empty, so the listener waits until an on-demand request releases it. A second
        // release before the listener takes the first throws SemaphoreFullException.
        _eventBasedSemaphore = new SemaphoreSlim(0, MaxCount);
        _mutexBaseSemaphore = new SemaphoreSlim(MaxCount, MaxCount);
        _currentSynchronizationMode = SynchronizationMode.Automatic;
        _nextPossibleManualTrigger = DateTimeOffset.UtcNow;
    }

    public bool IsSynchronizationRunning => _mutexBaseSemaphore.CurrentCount < MaxCount;
    public CancellationToken CancellationToken => _cts?.Token ?? CancellationToken.None;

    public Task ListenToOnDemandSynchronizationAsync(CancellationToken cancellationToken) =>
        _eventBasedSemaphore.WaitAsync(cancellationToken);

    public void RequestSynchronization(SynchronizationMode synchronizationMode)
    {
        if (synchronizationMode.Equals(SynchronizationMode.Automatic)) {
            // Blocks the calling thread, with no timeout or cancellation, until no other automatic
            // run holds the mutex.
            LockSynchronization();

            return;
        }

        _currentSynchronizationMode = SynchronizationMode.OnDemand;
        TriggerOnDemandSynchronization();
    }

    public void ReleaseSynchronization(SynchronizationMode synchronizationMode)
    {
        if (synchronizationMode.Equals(SynchronizationMode.Automatic))
            UnlockSynchronization();

        // The cooldown counts from release, not from request: with a 5-minute cooldown, releasing
        // at time T refuses on-demand starts until T+5 min.
        if (_currentSynchronizationMode.Equals(SynchronizationMode.OnDemand))
            _nextPossibleManualTrigger = DateTimeOffset.UtcNow.AddMinutes(_synchronizationOptions.CooldownPeriodInMinutes);

        _currentSynchronizationMode = SynchronizationMode.Automatic;
    }

    public (bool IsAvailable, TimeSpan? RemainingTime) CanStartSynchronization(SynchronizationMode synchronizationMode)
    {
        if (synchronizationMode.Equals(SynchronizationMode.OnDemand) || _currentSynchronizationMode.Equals(SynchronizationMode.OnDemand))
        {
            // With the next trigger at T+5 min and a check at T+3 min, the remaining time is 2 min
            // and IsAvailable is false. A past trigger time gives zero rather than a negative
            // span. Automatic requests during on-demand mode skip the pending-signal check.
            var ms = (_nextPossibleManualTrigger - DateTimeOffset.UtcNow).TotalMilliseconds;
            var remainingTime = ms > 0 ? TimeSpan.FromMilliseconds(ms) : TimeSpan.FromMilliseconds(0);
            return (_nextPossibleManualTrigger < DateTimeOffset.UtcNow && !IsSynchronizationRunning
                && (synchronizationMode.Equals(SynchronizationMode.Automatic) || _eventBasedSemaphore.CurrentCount < MaxCount), remainingTime);
        }

        return (!IsSynchronizationRunning, default);
    }

    public void UpdateCancellationToken(CancellationToken cancellationToken)
    {
        // Replaces the linked source, so the handed-out CancellationToken is cancelled either by
        // the given token or by CancelSynchronization.
        _cts?.Dispose();
        _cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
    }

    public void CancelSynchronization(TimeSpan? delay = default)
    {
        if (_cts is null) return;

        if (delay is null) {
            _cts.Cancel();
            return;
        }

        _cts.CancelAfter(delay.Value);
    }

    public void Dispose() {
        if (_cts is not null) {
            _cts.Dispose();
            _cts = null;
        }
    }

    private void LockSynchronization() => _mutexBaseSemaphore.Wait(CancellationToken.None);
    private void UnlockSynchronization() => _mutexBaseSemaphore.Release();
    private void TriggerOnDemandSynchronization() => _eventBasedSemaphore.Release();
}
