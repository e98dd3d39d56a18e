using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

public sealed record DeleteBackupCommand : IRequest<ResultModel>
{
    public DeleteBackupCommand(string backupName)
    {
        // Null throws ArgumentNullException; empty or whitespace throws ArgumentException.
        ArgumentException.ThrowIfNullOrWhiteSpace(backupName);
        BackupName = backupName;
    }

    public string BackupName { get; }
}
