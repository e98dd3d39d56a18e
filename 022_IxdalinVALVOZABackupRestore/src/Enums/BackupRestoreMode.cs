/*
 * Modes the backup-restore state can be in, with Idle as the default zero value.
 */
namespace Ixdalin.VALVOZA.BackupRestore.Enums;

public enum BackupRestoreMode
{
    Idle,
    Backup,
    OnDemandBackup,
    Restore,
}
