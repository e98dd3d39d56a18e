/*
 * Parameterless MediatR command that carries no data and returns a plain ResultModel.
 */
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Commands;

[EmptyMediatorRequest]
public sealed record MarkAllBackupRestoreHistoryAsAcknowledgedCommand : IRequest<ResultModel>;
