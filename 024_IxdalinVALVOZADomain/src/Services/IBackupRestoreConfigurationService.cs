/*
 * Declares reading and changing the backup configuration under optimistic concurrency. Each read
 * or update returns a concurrency token or row version, and the next update must pass it back.
 * Settings, password and whole-object updates are separate overloads.
 */
using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Domain.Services
{
    public interface IBackupRestoreConfigurationService
    {
        /// <summary>
        /// The default folder value is hidden unless the caller passes true for
        /// exposeDefaultBackupFolderValue.
        /// </summary>
        Task<(BackupConfiguration configuration, byte[] rowVersion)> GetAsync(CancellationToken cancellationToken, bool exposeDefaultBackupFolderValue = false);

        Task<(DomainResponse result, byte[] concurrencyToken)> UpdateAsync(BackupConfiguration backupConfiguration, byte[] concurrencyToken, CancellationToken cancellationToken);

        /// <summary>
        /// Both intervals are ushort, limiting them to 0 to 65535.
        /// </summary>
        Task<(BackupConfiguration configuration, byte[] rowVersion)> UpdateAsync(bool isCustomBackupFolder, string customBackupFolder, ushort backupInterval, ushort retentionPolicyInterval, byte[] concurrencyToken, CancellationToken cancellationToken = default);

        Task<(BackupConfiguration configuration, byte[] rowVersion)> UpdateAsync(string password, byte[] concurrencyToken, CancellationToken cancellationToken = default);

        /// <summary>
        /// Synchronous, and returns only whether the password is accepted.
        /// </summary>
        bool ValidatePassword(string password);
    }
}
