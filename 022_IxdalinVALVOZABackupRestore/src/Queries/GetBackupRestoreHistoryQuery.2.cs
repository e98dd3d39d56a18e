using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

public sealed record GetBackupRestoreHistoryQuery : IRequest<ResultModel<BackupRestoreHistoryListModel>>
{
    public GetBackupRestoreHistoryQuery(NextCursor nextCursor)
    {
        // A null cursor throws here, so handlers never see NextCursor as null.
        NextCursor = nextCursor ?? throw new ArgumentNullException(nameof(nextCursor));
    }

    public NextCursor NextCursor { get; }
}
