/*
 * Raised when the synchronization cooldown refuses a start, carrying the optional time left to
 * wait.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Common.Exceptions;

[ExcludeFromCodeCoverage] // no metrics for exception classes
public sealed class SynchronizationCannotBeStartedException(TimeSpan? waitingTimeToStart) : Exception
{
    public TimeSpan? WaitingTimeToStart { get; } = waitingTimeToStart;
}
