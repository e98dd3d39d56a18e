/*
 * Exception named for a backup that cannot be found; it only forwards message and inner-exception
 * arguments to Exception.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.BackupRestore.Exceptions;

[ExcludeFromCodeCoverage]
public sealed class BackupNotFoundException : Exception
{
    public BackupNotFoundException()
    {
    }

    public BackupNotFoundException(string message)
        : base(message)
    {
    }

    public BackupNotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
