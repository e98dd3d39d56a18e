using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Application.Synchronization.Schedulers;

internal sealed class Scheduler : IScheduler {
    private readonly IDeviceRepository _deviceRepository;

    public Scheduler(IDeviceRepository deviceRepository) => _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));

    /// <summary>
    /// Schedules the devices batches for synchronization. Only devices in secure mode are to be synchronized.
    /// </summary>
    /// <param name="size">The size of the batch.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The collection of the batched devices.</returns>
    public async Task<IEnumerable<IEnumerable<Device>>> ScheduleBatchesAsync(ushort size, CancellationToken cancellationToken)
    {
        // Only secure devices are loaded, together with their group. They are materialised before
        // chunking, so each batch enumerates an in-memory list rather than running a database
        // query again.
        var devices = await _deviceRepository.AllDevices
            .AsNoTracking()
            .Include(x => x.DeviceGroup)
            .Where(x => x.Secure)
            .ToListAsync(cancellationToken);

        // Chunk throws when the size is zero, so callers must pass at least 1. The last batch
        // holds the remainder. For example, 7 devices with a size of 3 gives batches of 3, 3 and
        // 1.
        return devices.Chunk(size);
    }
}
