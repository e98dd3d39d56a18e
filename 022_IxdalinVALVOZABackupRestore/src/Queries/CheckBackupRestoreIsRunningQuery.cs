using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

/// <summary>
/// Query with no payload; asks whether a backup or restore currently holds the lock.
/// </summary>
[EmptyMediatorRequest]
public sealed record CheckBackupRestoreIsRunningQuery : IRequest<ResultModel<BackupRestoreIsRunningModel>>;
