namespace Ixdalin.VALVOZA.Application.Synchronization.Schedulers;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Splits the panels into groups of at most the given size so a synchronization does not contact
/// every panel at once.
/// </summary>
internal interface IScheduler
{
    /// <summary>
    /// Creates batches of panels to distribute the load during the synchronization.
    /// </summary>
    /// <param name="size">The size of the batch.</param>
    /// <param name="cancellationToken">The cancellation token to use.</param>
    /// <returns>The created packages with panels.</returns>
    Task<IEnumerable<IEnumerable<Device>>> ScheduleBatchesAsync(ushort size, CancellationToken cancellationToken);
}
