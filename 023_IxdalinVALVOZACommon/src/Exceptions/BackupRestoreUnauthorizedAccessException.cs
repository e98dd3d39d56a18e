using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Common.Exceptions;

[ExcludeFromCodeCoverage]
public sealed class BackupRestoreUnauthorizedAccessException : Exception
{
    /// <summary>
    /// The parameterless constructor leaves Message at the default text supplied by Exception.
    /// </summary>
    public BackupRestoreUnauthorizedAccessException() { }

    public BackupRestoreUnauthorizedAccessException(string message)
        : base(message) { }

    public BackupRestoreUnauthorizedAccessException(string message, Exception innerException)
        : base(message, innerException) { }
}
