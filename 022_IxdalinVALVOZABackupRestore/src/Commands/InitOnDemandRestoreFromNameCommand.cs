using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

/// <summary>
/// Restores a backup given its password and its name.
/// </summary>
public sealed record InitOnDemandRestoreFromNameCommand
: IRequest<ResultModel<BackupRestoreOnDemandModel>>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InitOnDemandRestoreFromNameCommand"/> record.
    /// </summary>
    /// <param name="password">The password used to restore the backup file.</param>
    /// <param name="backupName">The name of the backup S3 object containing the backup file.</param>
    public InitOnDemandRestoreFromNameCommand(string password, string backupName)
    {
        // Both values are checked before any property is set, so the record never holds a null,
        // empty or whitespace-only password or name. Null throws ArgumentNullException; blank text
        // throws ArgumentException.
        ArgumentException.ThrowIfNullOrWhiteSpace(password);
        ArgumentException.ThrowIfNullOrWhiteSpace(backupName);
        Password = password;
        BackupName = backupName;
    }

    /// <summary>
    /// Gets the password that is sent to restore a backup.
    /// </summary>
    public string Password { get; }

    /// <summary>
    /// Gets the name of the backup S3 object containing the backup file.
    /// </summary>
    public string BackupName { get; }
}
