namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

using Ixdalin.VALVOZA.Models.Synchronization;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Synchronization service.
/// </summary>
internal interface ISynchronizationService
{
    /// <summary>
    /// Synchronizes the device based on the provided synchronization context.
    /// </summary>
    /// <param name="context">The synchronization context.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    Task SynchronizeAsync(SynchronizationContext context, CancellationToken cancellationToken);
}
