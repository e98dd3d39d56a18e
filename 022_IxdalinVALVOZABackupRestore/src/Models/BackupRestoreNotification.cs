using Ixdalin.VALVOZA.BackupRestore.Events;

namespace Ixdalin.VALVOZA.BackupRestore.Models;

/// <summary>
/// What the backup/restore hub pushes to its clients: the action that happened.
/// </summary>
public class BackupRestoreNotification(BackupRestoreActions action)
{
    public BackupRestoreActions Action { get; } = action;
}

/// <summary>
/// A backup/restore notification with the action's data, e.g. the failure message or the backup
/// date.
/// </summary>
public sealed class BackupRestoreNotification<T>(T data, BackupRestoreActions action) : BackupRestoreNotification(action)
{
    public T Data { get; } = data;
}
