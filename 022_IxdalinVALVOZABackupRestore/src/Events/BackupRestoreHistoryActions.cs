/*
 * History event kinds; the single member, UnacknowledgedCount, is the zero value.
 */
namespace Ixdalin.VALVOZA.BackupRestore.Events;
public enum BackupRestoreHistoryActions
{
    UnacknowledgedCount
}
