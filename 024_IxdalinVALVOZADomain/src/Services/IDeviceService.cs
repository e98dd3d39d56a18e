/*
 * Declares the service for devices: creating a device with its credentials, group, address and
 * product id, reading one by id, and switching a device to secure mode.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.Services
{
    public interface IDeviceService : IDomainService
    {
        /// <summary>
        /// Both cancellation token and effectivateChanges have defaults, so they are the only
        /// arguments a caller may omit.
        /// </summary>
        Task<Device> CreateDeviceAsync(string name, string description, int order, string thumbprint, string username, string password, DeviceGroup group, DeviceNetworkAddress networkAddress, DeviceProductId productId, bool effectivateChanges = false, CancellationToken cancellationToken = default);
        /// <summary>
        /// Returns null when no device has the given id.
        /// </summary>
        Task<Device?> GetDeviceAsync(Guid deviceId, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes the thumbprint to apply and the device's concurrency token.
        /// </summary>
        Task ChangeDeviceToSecure(Device device, string thumbprint, byte[] concurrencyToken, CancellationToken cancellationToken = default);
    }
}
