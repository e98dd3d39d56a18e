/*
 * Combines a backup's header and its data into one record; the constructor throws
 * ArgumentNullException if either part is null.
 */
using System;

namespace Ixdalin.VALVOZA.BackupRestore.Models;

public sealed record BackupFile
{
    public BackupFile(BackupHeader backupHeader, BackupData backupData)
    {
        BackupHeader = backupHeader ?? throw new ArgumentNullException(nameof(backupHeader));
        BackupData = backupData ?? throw new ArgumentNullException(nameof(backupData));
    }

    public BackupHeader BackupHeader { get; }
    public BackupData BackupData { get; }
}
