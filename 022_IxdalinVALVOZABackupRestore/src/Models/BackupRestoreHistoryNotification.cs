using Ixdalin.VALVOZA.BackupRestore.Events;

namespace Ixdalin.VALVOZA.BackupRestore.Models;

/// <summary>
/// What the backup/restore hub pushes when the history changes, e.g. the number of
/// unacknowledged entries.
/// </summary>
public sealed class BackupRestoreHistoryNotification<T>(T data, BackupRestoreHistoryActions action)
{
    public T Data { get; } = data;

    public BackupRestoreHistoryActions Action { get; } = action;
}
