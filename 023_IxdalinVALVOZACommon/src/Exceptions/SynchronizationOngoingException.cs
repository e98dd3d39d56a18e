using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Common.Exceptions;

/// <summary>
/// Holds no logic beyond forwarding message and inner exception to the Exception base.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SynchronizationOngoingException : Exception
{
    public SynchronizationOngoingException() { }

    public SynchronizationOngoingException(string message)
        : base(message) { }

    public SynchronizationOngoingException(string message, Exception innerException)
        : base(message, innerException) { }
}
