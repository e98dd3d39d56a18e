using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

/// <summary>
/// Patches the published state of the backup configuration password.
/// </summary>
public sealed record PatchBackupConfigurationPasswordCommand : IRequest<ResultModel<BackupConfigurationModel>>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PatchBackupConfigurationPasswordCommand"/> record.
    /// </summary>
    /// <param name="password">The password.</param>
    /// <param name="concurrencyToken">The concurrency token.</param>
    public PatchBackupConfigurationPasswordCommand(string? password, byte[]? concurrencyToken)
    {
        // The password is stored as given; null and empty values both pass.
        Password = password;
        // A null token becomes an empty array, so the non-nullable property never holds null.
        ConcurrencyToken = concurrencyToken ?? [];
    }

    /// <summary>
    /// Gets the password.
    /// </summary>
    public string? Password { get; }

    /// <summary>
    /// Gets the concurrency token.
    /// </summary>
    public byte[] ConcurrencyToken { get; }
}
