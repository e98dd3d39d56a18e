using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Infrastructure.Exceptions;
/// <summary>
/// Represents errors that occur during restore mode operations.
/// This exception is thrown when there is an issue during the restore mode process.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class RestoreModeException : Exception
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RestoreModeException"/> class.
    /// </summary>
    public RestoreModeException() : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RestoreModeException"/> class with the specified error message.
    /// </summary>
    /// <param name="message">The message that describes the error.</param>
    public RestoreModeException(string message) : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RestoreModeException"/> class with the specified error message and a reference to the inner exception that is the cause of this exception.
    /// </summary>
    /// <param name="message">The message that describes the error.</param>
    /// <param name="innerException">The exception that is the cause of the current exception.</param>
    public RestoreModeException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
