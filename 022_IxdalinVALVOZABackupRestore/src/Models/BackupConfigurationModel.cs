/*
 * Holds backup settings as an immutable record that is set through object initializers.
 */
namespace Ixdalin.VALVOZA.BackupRestore.Models;

public sealed record BackupConfigurationModel
{
    public string Password { get; init; }
    public ushort BackupInterval { get; init; }
    public ushort RetentionPolicyInterval { get; init; }
    public bool IsCustomBackupFolder { get; init; }
    public string CustomBackupFolder { get; init; }
    public byte[] ConcurrencyToken { get; init; }
    
    /// <summary>
    /// Strings start empty rather than null, while ConcurrencyToken keeps its default of null.
    /// </summary>
    public BackupConfigurationModel()
    {
        Password = string.Empty;
        CustomBackupFolder = string.Empty;
    }
}
