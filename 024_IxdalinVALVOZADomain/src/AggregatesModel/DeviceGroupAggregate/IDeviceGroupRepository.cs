/*
 * Declares storage for DeviceGroup aggregates: listing all groups, reading one by id, adding one
 * or many, updating synchronously, and deleting by id under a row version.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate
{
    public interface IDeviceGroupRepository : IRepository
    {
        /// <summary>
        /// Returns a materialized read-only list, whereas AllDeviceGroups exposes a queryable the
        /// caller can still filter.
        /// </summary>
        Task<IReadOnlyList<DeviceGroup>> GetAllAsync(CancellationToken cancellationToken);

        Task<DeviceGroup?> GetAsync(Guid id, CancellationToken cancellationToken);

        IQueryable<DeviceGroup> AllDeviceGroups { get; }

        Task<DeviceGroup> AddAsync(DeviceGroup deviceGroup, CancellationToken cancellationToken);

        Task AddManyAsync(IEnumerable<DeviceGroup> deviceGroups, CancellationToken cancellationToken);

        void Update(DeviceGroup deviceGroup, byte[] rowVersion);

        /// <summary>
        /// Takes no row version, unlike Update.
        /// </summary>
        void UpdateMany(IEnumerable<DeviceGroup> deviceGroups);

        Task DeleteAsync(Guid id, byte[] rowVersion, CancellationToken cancellationToken);
    }
}
