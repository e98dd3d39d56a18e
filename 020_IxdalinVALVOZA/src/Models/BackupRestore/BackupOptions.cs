namespace Ixdalin.VALVOZA.BackupRestore.Models;

/// <summary>
/// Settings of the backup/restore background service (section BackupOptions).
/// </summary>
internal sealed record BackupOptions
{
    /// <summary>
    /// Minutes the service waits for an on-demand request before it checks for an automatic backup.
    /// </summary>
    public uint WaitingTimeBetweenBackupsInMinutes { get; set; }
}
