/*
 * Exception that carries an ErrorCode beside the message, so handlers can branch on the code;
 * every constructor requires one.
 */
using Ixdalin.Ace.VisitorManagement.Common.Enums;

namespace Ixdalin.Ace.VisitorManagement.Common;

public class AccessException : Exception
{
    public ErrorCode ErrorCode { get; set; }
    public AccessException(ErrorCode errorCode, string message) : base(message)
    {
        this.ErrorCode = errorCode;
    }
    public AccessException(ErrorCode errorCode, string message, Exception innerException) : base(message, innerException)
    {
        this.ErrorCode = errorCode;
    }
    /// <summary>
    /// With no message argument, the base Exception supplies its default message.
    /// </summary>
    public AccessException(ErrorCode errorCode)
    {
        this.ErrorCode = errorCode;
    }
}
