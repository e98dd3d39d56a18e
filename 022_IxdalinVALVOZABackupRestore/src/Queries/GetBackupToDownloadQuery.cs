/*
 * A MediatR request naming one backup to download, answered with a ResultModel of
 * BackupDownloadModel; the name is checked once when the request is built.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

public sealed record GetBackupToDownloadQuery : IRequest<ResultModel<BackupDownloadModel>>
{
    private readonly string _backupName;
    public GetBackupToDownloadQuery(string backupName)
    {
        // Null, empty or whitespace-only names throw here, so BackupName is never blank.
        ArgumentException.ThrowIfNullOrWhiteSpace(backupName);
        _backupName = backupName;
    }
    public string BackupName
    {
        get
        {
            return _backupName;
        }
    }
}
