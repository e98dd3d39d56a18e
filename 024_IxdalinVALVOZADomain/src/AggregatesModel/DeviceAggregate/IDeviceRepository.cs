/*
 * Declares storage for Device aggregates. Lookups by id, name or network address return null when
 * nothing matches, as the nullable results allow. Single updates and deletes take a row version;
 * the bulk update and bulk add do not.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate
{
    public interface IDeviceRepository : IRepository
    {
        Task<Device?> GetAsync(Guid id, CancellationToken cancellationToken);

        Task<Device?> GetByNameAsync(string name, CancellationToken cancellationToken);

        /// <summary>
        /// The port is a ushort, so callers can only pass values from 0 to 65535; the address is
        /// passed as a string.
        /// </summary>
        Task<Device?> GetByNetworkAddressAsync(string ip, ushort port, CancellationToken cancellationToken);

        /// <summary>
        /// Separate from GetAsync so that a caller asks explicitly when a device's assignments are
        /// wanted as well.
        /// </summary>
        Task<Device?> GetWithDeviceAssignmentsAsync(Guid id, CancellationToken cancellationToken);

        IQueryable<Device> AllDevices { get; }

        Task UpdateAsync(Device device, byte[] rowVersion, CancellationToken cancellationToken);

        /// <summary>
        /// Takes no row version, unlike UpdateAsync, so the single-entity version check is not part
        /// of this bulk call's signature.
        /// </summary>
        Task UpdateManyAsync(IEnumerable<Device> devices, CancellationToken cancellationToken);

        Task DeleteAsync(Guid id, byte[] rowVersion, CancellationToken cancellationToken);

        Task<Device> AddAsync(Device device, CancellationToken cancellationToken);

        Task AddManyAsync(IEnumerable<Device> devices, CancellationToken cancellationToken);
    }
}
