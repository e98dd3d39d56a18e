/*
 * Exception named for a backup or restore that is not ongoing; it is sealed and only wraps
 * Exception's three standard constructors without extra state.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.BackupRestore.Exceptions;

[ExcludeFromCodeCoverage]
public sealed class BackupRestoreNotOngoingException : Exception
{
    public BackupRestoreNotOngoingException()
    {
    }

    public BackupRestoreNotOngoingException(string message)
        : base(message)
    {
    }

    public BackupRestoreNotOngoingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
