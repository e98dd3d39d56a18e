using Ixdalin.VALVOZA.Common.Models.Synchronization.Enums;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Common.Services;

/// <summary>
/// Coordinates automatic and on-demand synchronization so runs do not overlap, and exposes the
/// token used to cancel a run.
/// </summary>
public interface ISynchronizationLock : IDisposable
{
    /// <summary>
    /// Waits for on-demand synchronization requests until the token is cancelled.
    /// </summary>
    Task ListenToOnDemandSynchronizationAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Attempts to request the synchronization based on the specified synchronization mode.
    /// </summary>
    void RequestSynchronization(SynchronizationMode mode);

    /// <summary>
    /// Attempts to release the synchronization based on the specified synchronization mode.
    /// </summary>
    void ReleaseSynchronization(SynchronizationMode mode);

    /// <summary>
    /// Checks if synchronization can start based on the specified mode and optionally returns the delay time.
    /// </summary>
    /// <param name="mode">The synchronization mode to check against.</param>
    /// <returns>A tuple indicating if synchronization can start and, if applicable, the delay time.</returns>
    (bool CanStart, TimeSpan? Delay) CanStartSynchronization(SynchronizationMode mode);

    /// <summary>
    /// Gets a value indicating whether synchronization process is currently running.
    /// </summary>
    bool IsSynchronizationRunning { get; }

    /// <summary>
    /// Gets the <see cref="CancellationToken"/> that is used to cancel the synchronization process.
    /// </summary>
    CancellationToken CancellationToken { get; }

    /// <summary>
    /// Updates the <see cref="CancellationToken"/> used for cancelling the synchronization process.
    /// </summary>
    /// <param name="cancellationToken">The new <see cref="CancellationToken"/> to be used.</param>
    void UpdateCancellationToken(CancellationToken cancellationToken);

    /// <summary>
    /// Cancels the synchronization process, optionally after a specified delay.
    /// </summary>
    /// <param name="delay">An optional delay time before cancellation occurs.</param>
    void CancelSynchronization(TimeSpan? delay = null);
}
