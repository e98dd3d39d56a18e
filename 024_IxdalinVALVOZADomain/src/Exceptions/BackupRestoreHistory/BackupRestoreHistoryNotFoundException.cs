using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreHistory;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class BackupRestoreHistoryNotFoundException : Exception
{
    public BackupRestoreHistoryNotFoundException()
    {
    }

    public BackupRestoreHistoryNotFoundException(string message)
        : base(message)
    {
    }

    public BackupRestoreHistoryNotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
