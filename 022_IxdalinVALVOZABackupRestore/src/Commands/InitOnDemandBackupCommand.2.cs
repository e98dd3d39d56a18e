using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

public sealed record InitOnDemandBackupCommand : IRequest<ResultModel<BackupRestoreOnDemandModel>>
{
    public InitOnDemandBackupCommand(string password)
    {
        // A blank password fails construction, and Password is get-only, so no instance holds one.
        ArgumentException.ThrowIfNullOrWhiteSpace(password);
        Password = password;
    }

    public string Password { get; }
}
