using Ixdalin.VALVOZA.Domain.Exceptions.BackupRestoreConfiguration;

namespace Ixdalin.VALVOZA.Domain.Models;

/// <summary>
/// Settings of the automatic backup: interval and retention in hours, the backup folder (the
/// default folder unless a custom one is chosen) and the password that protects the backups,
/// stored as its hash.
/// </summary>
public sealed class BackupConfiguration
{
    private const int MinimumPasswordLength = 8;

    public static readonly string DefaultBackupFolder = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Ixdalin", "VALVOZA", "Backups");

    public BackupConfiguration(string password, ushort backupInterval, ushort retentionPolicyInterval, bool isCustomBackupFolder, string? customBackupFolder)
    {
        Password = password;
        Update(backupInterval, retentionPolicyInterval, isCustomBackupFolder, customBackupFolder);
    }

    public string Password { get; private set; }

    public ushort BackupInterval { get; private set; }

    public ushort RetentionPolicyInterval { get; private set; }

    public bool IsCustomBackupFolder { get; private set; }

    public string CustomBackupFolder { get; private set; } = string.Empty;

    /// <summary>
    /// A retention shorter than the interval would delete each backup before the next one exists.
    /// </summary>
    public void Update(ushort backupInterval, ushort retentionPolicyInterval, bool isCustomBackupFolder, string? customBackupFolder)
    {
        if (retentionPolicyInterval < backupInterval)
        {
            throw new BackupRestoreConfigurationBadRetentionPolicyException(
                $"The retention policy interval ({retentionPolicyInterval} h) cannot be shorter than the backup interval ({backupInterval} h).");
        }

        BackupInterval = backupInterval;
        RetentionPolicyInterval = retentionPolicyInterval;
        IsCustomBackupFolder = isCustomBackupFolder;
        CustomBackupFolder = customBackupFolder ?? string.Empty;
    }

    public void UpdatePassword(string password) => Password = password;

    /// <summary>
    /// Without a custom folder the backups go to the default folder.
    /// </summary>
    public void SetDefaultBackupFolderValue()
    {
        if (!IsCustomBackupFolder)
        {
            CustomBackupFolder = DefaultBackupFolder;
        }
    }

    /// <summary>
    /// Hides the default folder from callers that only show or edit the settings.
    /// </summary>
    public void CleanBackupFolderIfDefaultValue()
    {
        if (!IsCustomBackupFolder)
        {
            CustomBackupFolder = string.Empty;
        }
    }

    public static bool ValidateUnhashedPassword(string? password)
        => !string.IsNullOrWhiteSpace(password) && password.Length >= MinimumPasswordLength;
}
