using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Common.Exceptions;

[ExcludeFromCodeCoverage]
public sealed class BackupRestoreOngoingWhenTryingStartSyncException : Exception
{
    public BackupRestoreOngoingWhenTryingStartSyncException() { }

    public BackupRestoreOngoingWhenTryingStartSyncException(string message)
        : base(message) { }

    /// <summary>
    /// Keeps the original failure as InnerException, so its stack trace is kept when it is wrapped.
    /// </summary>
    public BackupRestoreOngoingWhenTryingStartSyncException(string message, Exception innerException)
        : base(message, innerException) { }
}
