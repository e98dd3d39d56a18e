using Ixdalin.VALVOZA.Common.Models;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    /// <summary>
    /// Command to cancel the currently running synchronization.
    /// </summary>
    [EmptyMediatorRequest]
    public sealed record CancelSynchronizationCommand : IRequest<ResultModel>
    {
    }
}
