/*
 * Tracks the current backup/restore mode under a lock. Update only moves from Idle to another
 * mode, and Clear moves back to Idle.
 */
using Ixdalin.VALVOZA.BackupRestore.Enums;
using Ixdalin.VALVOZA.Common.Services;

namespace Ixdalin.VALVOZA.BackupRestore.Services;

internal sealed class BackupRestoreState : IBackupRestoreState
{
    private readonly object _lock;

    public BackupRestoreState()
    {
        _lock = new object();
        Current = BackupRestoreMode.Idle;
    }

    public BackupRestoreMode Current { get; private set; }

    public void Clear()
    {
        lock (_lock)
        {
            Current = BackupRestoreMode.Idle;
        }
    }

    public void Update(BackupRestoreMode mode)
    {
        lock (_lock)
        {
            // This check comes before the other rules, so repeating the current mode, even Idle,
            // does nothing. From Backup, Update(Restore) throws InvalidOperationException.
            if (Current == mode)
            {
                return;
            }

            if (mode == BackupRestoreMode.Idle)
            {
                throw new ArgumentException($"The given mode (idle) is not supported. Use {nameof(Clear)}() instead.", nameof(mode));
            }

            if (Current != BackupRestoreMode.Idle)
            {
                throw new InvalidOperationException("The current mode must be cleared first!");
            }

            Current = mode;
        }
    }
}
