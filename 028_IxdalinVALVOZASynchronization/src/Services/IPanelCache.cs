/*
 * Declares the per-device panel data cache, with single and bulk get and delete. The update
 * command handler treats a null result from Get(Device) as no entry.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Services;

internal interface IPanelCache
{
    void Delete(Device device);
    void Delete(List<Device> devices);
    DeviceData Get(Device device);
    IReadOnlyDictionary<Device, DeviceData> Get(List<Device> devices);
    Task UpdateAsync(Device device, DeviceData deviceData, CancellationToken cancellationToken);
}
