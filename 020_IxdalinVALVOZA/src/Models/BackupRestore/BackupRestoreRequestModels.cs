namespace Ixdalin.VALVOZA.Models.BackupRestore
{
    /// <summary>
    /// Body of an on-demand backup request: the password that encrypts the backup.
    /// </summary>
    public sealed record InitOnDemandBackupModel
    {
        public string Password { get; init; } = string.Empty;
    }

    /// <summary>
    /// Form of an on-demand restore from an uploaded backup file.
    /// </summary>
    public sealed record InitOnDemandRestoreFromFileModel
    {
        public string Password { get; init; } = string.Empty;

        public IFormFile BackupFile { get; init; } = null!;
    }

    /// <summary>
    /// Body of an on-demand restore from a backup already in the backup folder.
    /// </summary>
    public sealed record InitOnDemandRestoreFromNameModel
    {
        public string Password { get; init; } = string.Empty;

        public string BackupName { get; init; } = string.Empty;
    }
}

namespace Ixdalin.VALVOZA.BackupRestore.Models
{
    /// <summary>
    /// Body of a backup configuration patch: everything but the password.
    /// </summary>
    public sealed record BackupPartialConfigurationModel
    {
        public ushort BackupInterval { get; init; }

        public ushort RetentionPolicyInterval { get; init; }

        public bool IsCustomBackupFolder { get; init; }

        public string? CustomBackupFolder { get; init; }

        public byte[]? ConcurrencyToken { get; init; }
    }

    /// <summary>
    /// Body of a backup password change.
    /// </summary>
    public sealed record BackupPasswordConfigurationModel
    {
        public string? Password { get; init; }

        public byte[]? ConcurrencyToken { get; init; }
    }

    /// <summary>
    /// Body of a history acknowledgement: the entry's concurrency token.
    /// </summary>
    public sealed record BackupRestoreHistoryAcknowledgeModel
    {
        public byte[] ConcurrencyToken { get; init; } = [];
    }
}
