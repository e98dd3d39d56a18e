using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

/// <summary>
/// Patches the published state of the backup configuration.
/// </summary>
public sealed record PatchBackupConfigurationCommand : IRequest<ResultModel<BackupConfigurationModel>>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PatchBackupConfigurationCommand"/> record.
    /// </summary>
    /// <param name="backupInterval">The backup interval.</param>
    /// <param name="retentionPolicyInterval">The retention policy interval.</param>
    /// <param name="isCustomBackupFolder">Determines if the backup folder is custom.</param>
    /// <param name="customBackupFolder">The custom backup folder.</param>
    /// <param name="concurrencyToken">The concurrency token.</param>
    public PatchBackupConfigurationCommand(
        ushort backupInterval,
        ushort retentionPolicyInterval,
        bool isCustomBackupFolder,
        string? customBackupFolder,
        byte[]? concurrencyToken)
    {
        // The intervals are taken as given, with no range check: zero is accepted, and ushort
        // bounds them to 0–65535.
        BackupInterval = backupInterval;
        RetentionPolicyInterval = retentionPolicyInterval;
        // The flag and the folder are stored independently, so a null folder is accepted whether
        // or not the flag is set.
        IsCustomBackupFolder = isCustomBackupFolder;
        CustomBackupFolder = customBackupFolder;
        // A null token becomes an empty array, so ConcurrencyToken is never null and an absent
        // token reads as zero-length.
        ConcurrencyToken = concurrencyToken ?? [];
    }

    /// <summary>
    /// Gets the backup interval.
    /// </summary>
    public ushort BackupInterval { get; }

    /// <summary>
    /// Gets the retention policy interval.
    /// </summary>
    public ushort RetentionPolicyInterval { get; }

    /// <summary>
    /// Gets whether the backup folder is custom.
    /// </summary>
    public bool IsCustomBackupFolder { get; }

    /// <summary>
    /// Gets the custom backup folder.
    /// </summary>
    public string? CustomBackupFolder { get; }

    /// <summary>
    /// Gets the concurrency token.
    /// </summary>
    public byte[] ConcurrencyToken { get; }
}
