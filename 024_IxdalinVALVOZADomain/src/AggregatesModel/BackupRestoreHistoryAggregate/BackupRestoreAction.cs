/*
 * Lists the outcomes a backup or restore history entry can record, with a success and a failed
 * member for each of four operations.
 */
namespace Ixdalin.VALVOZA.Domain.AggregatesModel.BackupRestoreHistoryAggregate;

public enum BackupRestoreAction
{
	AutomaticBackupSuccess,

	AutomaticBackupFailed,

	OnDemandBackupSuccess,

	OnDemandBackupFailed,

	RestoreSuccess,

	RestoreFailed,

	BackupDeleteSuccess,

	BackupDeleteFailed
}
