/*
 * Declares a sealed exception type that adds no data to Exception, so handlers can tell it apart
 * only by its type.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Common.Exceptions;

[ExcludeFromCodeCoverage]
public sealed class BackupRestoreOngoingException : Exception
{
    public BackupRestoreOngoingException() { }

    public BackupRestoreOngoingException(string message)
        : base(message) { }

    public BackupRestoreOngoingException(string message, Exception innerException)
        : base(message, innerException) { }
}
