/*
 * Holds the current BackupRestoreMode; Update sets a given mode, while Clear takes no argument.
 */
using Ixdalin.VALVOZA.BackupRestore.Enums;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

public interface IBackupRestoreState
{
    BackupRestoreMode Current { get; }

    void Update(BackupRestoreMode mode);

    void Clear();
}
