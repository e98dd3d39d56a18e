using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.Exceptions.PersonToSync;
using Ixdalin.VALVOZA.Models;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    /// <summary>
    /// The <see cref="CancelSynchronizationCommand"/> type is the command to cancel all synchronization operations
    /// in VALVOZA.
    /// </summary>
    internal sealed record CancelSynchronizationCommand : IRequest<ResultModel>;
}
