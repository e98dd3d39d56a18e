/*
 * Carries the password and uploaded backup file for a MediatR request that starts an on-demand
 * restore; its handler answers with a ResultModel wrapping a BackupRestoreOnDemandModel.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

public sealed record
    InitOnDemandRestoreFromFileCommand : IRequest<
        ResultModel<BackupRestoreOnDemandModel>>
{
    public InitOnDemandRestoreFromFileCommand(string password, IFormFile backupFile)
    {
        // Null, empty or whitespace passwords and a null file throw here, so a built command
        // always has both values set.
        ArgumentException.ThrowIfNullOrWhiteSpace(password);
        Password = password;
        BackupFile = backupFile ?? throw new ArgumentNullException(nameof(backupFile));
    }

    public string Password { get; }

    public IFormFile BackupFile { get; }
}
