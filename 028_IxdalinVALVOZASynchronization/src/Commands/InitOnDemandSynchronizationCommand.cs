/*
 * Carries no data; sending it starts an on-demand synchronization and reports whether it started.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    [EmptyMediatorRequest]
    public sealed record InitOnDemandSynchronizationCommand
        : IRequest<ResultModel<SyncOnDemandModel>>
    {
    }
}
