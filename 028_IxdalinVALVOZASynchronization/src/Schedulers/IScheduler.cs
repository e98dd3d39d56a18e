/*
 * Declares a scheduler that groups devices into batches, taking a size argument and returning a
 * sequence of device sequences.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;

namespace Ixdalin.VALVOZA.Synchronization.Schedulers;

internal interface IScheduler
{
    Task<IEnumerable<IEnumerable<Device>>> ScheduleBatchesAsync(ushort size, CancellationToken cancellationToken);
}
