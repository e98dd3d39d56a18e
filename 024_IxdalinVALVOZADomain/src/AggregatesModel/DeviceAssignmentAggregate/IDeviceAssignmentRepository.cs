/*
 * Declares storage for DeviceAssignment aggregates. Assignments can be read one at a time by id,
 * or as lists filtered by device, device group or person, and a yes-or-no check tells whether a
 * device has any assignments. Single updates and deletes carry a row version; bulk deletes and
 * adds take the entities themselves.
 */
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate
{
    public interface IDeviceAssignmentRepository : IRepository
    {
        IQueryable<DeviceAssignment> AllDeviceAssignments { get; }

        /// <summary>
        /// Returns only a bool, for callers that need to know whether any assignment exists for the
        /// device without loading the list.
        /// </summary>
        Task<bool> CheckDeviceForAssignmentsAsync(Guid deviceId, CancellationToken cancellationToken);

        Task<DeviceAssignment?> GetAsync(Guid id, CancellationToken cancellationToken);

        /// <summary>
        /// These three readers differ only in the id they filter on: a device, a device group, or a
        /// person.
        /// </summary>
        Task<IReadOnlyList<DeviceAssignment>> GetSpecificDeviceAssignmentsAsync(Guid deviceId, CancellationToken cancellationToken);

        Task<IReadOnlyList<DeviceAssignment>> GetSpecificDeviceGroupAssignmentsAsync(Guid deviceGroupId, CancellationToken cancellationToken);

        Task<IReadOnlyList<DeviceAssignment>> GetSpecificPersonAssignmentsAsync(Guid personId, CancellationToken cancellationToken);

        Task UpdateAsync(DeviceAssignment deviceAssignment, byte[] rowVersion, CancellationToken cancellationToken);

        Task DeleteAsync(Guid id, byte[] rowVersion, CancellationToken cancellationToken);

        /// <summary>
        /// Deletes by the given entities rather than by ids, and takes no row versions.
        /// </summary>
        Task DeleteManyAsync(IEnumerable<DeviceAssignment> deviceAssignments, CancellationToken cancellationToken);

        Task<DeviceAssignment> AddAsync(DeviceAssignment deviceAssignment, CancellationToken cancellationToken);

        Task AddManyAsync(IEnumerable<DeviceAssignment> deviceAssignments, CancellationToken cancellationToken);
    }
}
