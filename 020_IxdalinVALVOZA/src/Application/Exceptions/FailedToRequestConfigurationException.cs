/*
 * A sealed, serializable exception type that carries only an optional message and an optional
 * inner exception, adding no fields or behavior beyond Exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
namespace Ixdalin.VALVOZA.Application.Exceptions;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class FailedToRequestConfigurationException : Exception
{
    public FailedToRequestConfigurationException()
    {
    }

    public FailedToRequestConfigurationException(string message)
        : base(message)
    {
    }

    public FailedToRequestConfigurationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// Deserialization constructor that rebuilds the exception from stored data; it can be private
    /// because the class is sealed.
    /// </summary>
    private FailedToRequestConfigurationException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
