/*
 * Exception named for a backup that does not match the current version; it is sealed and adds
 * nothing beyond Exception's three standard constructors.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.BackupRestore.Exceptions;

/// <summary>
/// The attribute keeps these pass-through constructors out of code coverage results.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class BackupNotCompatibleWithCurrentVersionException : Exception
{
    public BackupNotCompatibleWithCurrentVersionException()
    {
    }

    public BackupNotCompatibleWithCurrentVersionException(string message)
        : base(message)
    {
    }

    public BackupNotCompatibleWithCurrentVersionException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
