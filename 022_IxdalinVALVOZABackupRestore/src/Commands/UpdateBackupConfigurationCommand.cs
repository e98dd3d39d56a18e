/*
 * MediatR request that carries new backup settings and a concurrency token, answered with a
 * ResultModel wrapping a BackupConfigurationModel; each positional value is copied into a get-only
 * property.
 */
using System;
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

public sealed record
    UpdateBackupConfigurationCommand(string Password,
                                     ushort BackupInterval,
                                     ushort RetentionPolicyInterval,
                                     bool IsCustomBackupFolder,
                                     string CustomBackupFolder,
                                     byte[] ConcurrencyToken) : IRequest<ResultModel<BackupConfigurationModel>>
{
    /// <summary>
    /// Get-only properties replace the record's generated init accessors, so a with expression
    /// cannot reassign them.
    /// </summary>
    public string Password { get; } = Password;

    public ushort BackupInterval { get; } = BackupInterval;

    public ushort RetentionPolicyInterval { get; } = RetentionPolicyInterval;

    public bool IsCustomBackupFolder { get; } = IsCustomBackupFolder;

    public string CustomBackupFolder { get; } = CustomBackupFolder;

    /// <summary>
    /// A null token becomes an empty array, so readers never receive null here.
    /// </summary>
    public byte[] ConcurrencyToken { get; } = ConcurrencyToken ?? Array.Empty<byte>();
}
