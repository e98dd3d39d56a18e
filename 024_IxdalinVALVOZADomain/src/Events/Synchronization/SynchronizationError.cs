/*
 * Pairs an error category with the exception behind it. The exception is required, and passing
 * null throws ArgumentNullException.
 */
using System;

namespace Ixdalin.VALVOZA.Domain.Events.Synchronization;

public sealed record SynchronizationError
{
    public SynchronizationError(SynchronizationErrorType errorType, Exception exception)
    {
        ErrorType = errorType;
        Exception = exception ?? throw new ArgumentNullException(nameof(exception));
    }

    public SynchronizationErrorType ErrorType { get; }

    public Exception Exception { get; }
}
