/*
 * Coordinates automatic and on-demand synchronization with two semaphores and a mode flag. An
 * automatic run takes a one-slot mutex semaphore, which makes IsSynchronizationRunning true until
 * it is released; an on-demand request instead records the mode and signals a second semaphore
 * that a listener awaits. Releasing after an on-demand run starts a cooldown, and
 * CanStartSynchronization combines mutex state, cooldown and any pending signal to decide whether
 * a new run may begin and how long to wait. A linked cancellation source, replaced per run, lets
 * callers cancel the current run now or after a delay.
 */
using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Synchronization.Configuration;
using Microsoft.Extensions.Options;

namespace Ixdalin.VALVOZA.Synchronization.Services
{
    internal sealed class SynchronizationLock : ISynchronizationLock
    {
        private const int _maxCount = 1;
        private readonly IOptionsSnapshot<SynchronizationOptions> _options;
        /// <summary>
        /// Starts at 0 with a maximum of 1, so it carries at most one pending on-demand signal.
        /// </summary>
        private readonly SemaphoreSlim _eventBasedSemaphore;
        private readonly SemaphoreSlim _mutexBaseSemaphore;
        /// <summary>
        /// Remembers whether the pending or current run was requested on demand; reset to Automatic
        /// on every release.
        /// </summary>
        private SynchronizationMode _current;
        /// <summary>
        /// Earliest moment an on-demand run is allowed; initialised to now, so the first request
        /// faces no cooldown.
        /// </summary>
        private DateTimeOffset _nextPossibleManualTrigger;
        private CancellationTokenSource? _cts;
        
        public SynchronizationLock(IOptionsSnapshot<SynchronizationOptions> options)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _eventBasedSemaphore = new SemaphoreSlim(0, _maxCount);
            _mutexBaseSemaphore = new SemaphoreSlim(1, 1);
            _current = SynchronizationMode.Automatic;
            _nextPossibleManualTrigger = DateTimeOffset.UtcNow;
        }

        public bool IsSynchronizationRunning => _mutexBaseSemaphore.CurrentCount < _maxCount;
        
        /// <inheritdoc />
        public CancellationToken CancellationToken => _cts == null ? CancellationToken.None : _cts.Token;
        
        /// <inheritdoc />
        public Task ListenToOnDemandSynchronizationAsync(CancellationToken cancellationToken)
        {
            return _eventBasedSemaphore.WaitAsync(cancellationToken);
        }
        
        /// <inheritdoc />
        public void RequestSynchronization(SynchronizationMode mode)
        {
            // Only automatic requests take the mutex; on-demand requests just signal the listener
            // and never block.
            if (mode == SynchronizationMode.Automatic)
            {
                LockSynchronization();

                return;
            }
            
            _current = mode;
            TriggerOnDemandSynchronization();
        }
        
        /// <inheritdoc />
        public void ReleaseSynchronization(SynchronizationMode mode)
        {
            if (mode == SynchronizationMode.Automatic)
            {
                UnlockSynchronization();
            }

            // Checks the stored mode rather than the argument, so releasing an automatic run that
            // follows an on-demand request also starts the cooldown, e.g. CooldownPeriodInMinutes
            // 5 and release at 10:00 bar on-demand starts until 10:05.
            if (_current == SynchronizationMode.OnDemand)
            {
                _nextPossibleManualTrigger = DateTimeOffset.UtcNow.AddMinutes(_options.Value.CooldownPeriodInMinutes);
            }

            _current = SynchronizationMode.Automatic;
        }
        
        /// <inheritdoc />
        public (bool, TimeSpan?) CanStartSynchronization(SynchronizationMode mode)
        {
            // When no on-demand mode is involved, the cooldown is ignored and only a running mutex
            // blocks.
            if (mode != SynchronizationMode.OnDemand && _current != SynchronizationMode.OnDemand)
            {
                return (!IsSynchronizationRunning, null);    
            }
            
            // Remaining cooldown, clamped to zero; at 10:02 with the next trigger at 10:05 this is
            // about three minutes and the start is refused.
            var timeBeforeAllowedInvocation = (_nextPossibleManualTrigger - DateTimeOffset.UtcNow).TotalMilliseconds;
            var timeDifference = timeBeforeAllowedInvocation > 0
                ? TimeSpan.FromMilliseconds(timeBeforeAllowedInvocation)
                : TimeSpan.FromMilliseconds(0);
                
            // A signal still waiting for the listener refuses another on-demand request, whose
            // Release would throw SemaphoreFullException.
            return (_nextPossibleManualTrigger < DateTimeOffset.UtcNow && !IsSynchronizationRunning
                && (mode == SynchronizationMode.Automatic || _eventBasedSemaphore.CurrentCount < _maxCount), timeDifference);
        }

        /// <inheritdoc />
        public void UpdateCancellationToken(CancellationToken cancellationToken)
        {
            _cts?.Dispose();
            // Disposes the previous source first so each run gets a fresh one linked to the
            // caller's token.
            _cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        }

        /// <inheritdoc />
        public void CancelSynchronization(TimeSpan? delay = null)
        {
            // Before the first UpdateCancellationToken there is nothing to cancel, so the call
            // does nothing.
            if (_cts == null) return;
            
            if (!delay.HasValue)
            {
                _cts.Cancel();
                return;
            }

            // Schedules cancellation instead of cancelling now; the run keeps going until the
            // delay elapses.
            _cts.CancelAfter(delay.Value);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            if (_cts != null)
            {
                _cts.Dispose();
                _cts = null;
            }
            
            _eventBasedSemaphore.Dispose();
            _mutexBaseSemaphore.Dispose();
        }
        
        private void LockSynchronization()
        {
            // Blocks the calling thread with no timeout or token until the current automatic run
            // releases the mutex.
            _mutexBaseSemaphore.Wait(CancellationToken.None);
        }
        
        private void UnlockSynchronization()
        {
            _mutexBaseSemaphore.Release();
        }

        private void TriggerOnDemandSynchronization()
        {
            _eventBasedSemaphore.Release();
        }
    }
}
