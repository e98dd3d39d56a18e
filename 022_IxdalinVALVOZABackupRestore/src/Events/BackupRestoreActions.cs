/*
 * Backup-restore event actions, covering start, completion, failure, cancellation and deletion
 * outcomes.
 */
namespace Ixdalin.VALVOZA.BackupRestore.Events;
public enum BackupRestoreActions
{
    Canceled,
    CancellationRequested,
    Failed,
    Started,
    Completed,
    Deleted,
    DeletionFailed,
}
