namespace Ixdalin.VALVOZA.Domain.Models;

/// <summary>
/// Why saving failed: a status code and the exception that was raised.
/// </summary>
public sealed class DomainError(int code, Exception exception)
{
    public int Code { get; } = code;

    public Exception Exception { get; } = exception;

    public string Message => Exception.Message;
}
