using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Common.Exceptions;

[ExcludeFromCodeCoverage]
public sealed class SynchronizationOngoingWhenTryingStartRestoreException : Exception
{
    public SynchronizationOngoingWhenTryingStartRestoreException() { }

    public SynchronizationOngoingWhenTryingStartRestoreException(string message)
        : base(message) { }

    /// <summary>
    /// Passing innerException through keeps the underlying cause reachable from the caught
    /// exception.
    /// </summary>
    public SynchronizationOngoingWhenTryingStartRestoreException(string message, Exception innerException)
        : base(message, innerException) { }
}
