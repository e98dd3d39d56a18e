using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreHistory;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class BackupRestoreHistoryUnacknowledgedNotFoundException : Exception
{
    public BackupRestoreHistoryUnacknowledgedNotFoundException()
    {
    }

    public BackupRestoreHistoryUnacknowledgedNotFoundException(string message)
        : base(message)
    {
    }

    public BackupRestoreHistoryUnacknowledgedNotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
