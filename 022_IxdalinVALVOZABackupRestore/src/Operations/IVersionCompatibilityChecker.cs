/*
 * Public contract that answers, as a boolean, whether the given BackupData can be restored.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;

namespace Ixdalin.VALVOZA.BackupRestore.Operations;

public interface IVersionCompatibilityChecker
{
    bool IsBackupRestorable(BackupData backupData);
}
