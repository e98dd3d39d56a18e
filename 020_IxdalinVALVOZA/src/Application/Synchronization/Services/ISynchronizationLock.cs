namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

using Ixdalin.VALVOZA.Models.Enums;
using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Coordinates synchronization runs between automatic and on-demand modes. On-demand requests take
/// priority and may cancel a running on-demand run, while automatic runs are not cancelled that
/// way. CanStartSynchronization reports whether a run may start now, or the delay after which it
/// should be retried. The shared cancellation token can be replaced through
/// UpdateCancellationToken, so callers should read CancellationToken when they need it rather than
/// keep an earlier copy. Callers should pair each RequestSynchronization with a
/// ReleaseSynchronization in the same mode.
/// </summary>
internal interface ISynchronizationLock : IDisposable
{
    /// <summary>
    /// Listens for asynchronous cancellations synchronization after launching.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    Task ListenToOnDemandSynchronizationAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Request the synchronization of a device.
    /// </summary>
    /// <param name="synchronizationMode"> The synchronization mode used to synchronize the device.</param>
    void RequestSynchronization(SynchronizationMode synchronizationMode);

    /// <summary>
    /// Release the synchronization of a device.
    /// </summary>
    /// <param name="synchronizationMode"> The synchronization mode used to synchronize the device.</param>
    void ReleaseSynchronization(SynchronizationMode synchronizationMode);

    /// <summary>
    /// Check if a synchronization can be started.
    /// </summary>
    /// <param name="synchronizationMode">The synchronization mode state of the current synchronization process.</param>
    /// <returns>True if a synchronization should be started, false otherwise. Also returns the delay if the synchronization should be delayed.</returns>
    (bool CanStartSynchronization, TimeSpan? DelayIfSynchornizationShouldBeDelayed) CanStartSynchronization(SynchronizationMode synchronizationMode);

    /// <summary>
    /// Gets a value indicating whether a synchronization is running.
    /// </summary>
    bool IsSynchronizationRunning { get; }

    /// <summary>
    /// Gets the cancellation token.
    /// </summary>
    CancellationToken CancellationToken { get; }

    /// <summary>
    /// Updates cancellation token based on <paramref name="cancellationToken"/>.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    void UpdateCancellationToken(CancellationToken cancellationToken);

    /// <summary>
    /// Cancel the synchronization.
    /// </summary>
    /// <param name="delay">The optional delay after which the synchronization is cancelled.</param>
    void CancelSynchronization(TimeSpan? delay = default);
}
