/*
 * Parameterless MediatR request for the number of unacknowledged backup/restore history entries.
 */
using Ixdalin.VALVOZA.BackupRestore.Models;
using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.BackupRestore.Queries;

[EmptyMediatorRequest]
public sealed record GetNumberOfUnacknowledgedHistoryQuery : IRequest<ResultModel<NumberOfUnacknowledgedHistoryEntries>>;
