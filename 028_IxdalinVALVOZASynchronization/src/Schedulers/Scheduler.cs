/*
 * Loads every device flagged Secure, together with its device group and without change tracking,
 * then splits that list into consecutive batches for the synchronization run.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Synchronization.Schedulers;

/// <summary>
/// The services that scheduler the batches.
/// </summary>
internal sealed class Scheduler : IScheduler
{
    private readonly IDeviceRepository _deviceRepository;

    public Scheduler(IDeviceRepository deviceRepository)
    {
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
    }
    
    /// <inheritdoc />
    public async Task<IEnumerable<IEnumerable<Device>>> ScheduleBatchesAsync(ushort size, CancellationToken cancellationToken)
    {
        var devices = await _deviceRepository.AllDevices
            .Include(x => x.DeviceGroup)
            .AsNoTracking()
            .Where(x => x.Secure)
            .ToListAsync(cancellationToken);

        // Chunk keeps list order and yields arrays of at most size devices, only the last one
        // shorter, e.g. 10 devices with size 4 give 4, 4 and 2; it throws for size 0, which the
        // context builder avoids by raising values below 1 to 1.
        return devices.Chunk(size);
    }
}
