/*
 * Declares the service for device groups: reading one by id, listing or detecting its assignments,
 * and deleting a group by id with a concurrency token.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.Services
{
    public interface IDeviceGroupService : IDomainService
    {
        Task<DeviceGroup?> GetAsync(Guid id, CancellationToken cancellationToken);

        Task<IReadOnlyList<DeviceAssignment>> GetAssignmentsAsync(DeviceGroup deviceGroup, CancellationToken cancellationToken);

        /// <summary>
        /// Returns only whether assignments exist, for callers that do not need the list
        /// GetAssignmentsAsync returns.
        /// </summary>
        Task<bool> ContainsAssignmentsAsync(DeviceGroup deviceGroup, CancellationToken cancellationToken);

        /// <summary>
        /// The caller must pass the concurrency token matching the group's current state.
        /// </summary>
        Task DeleteAsync(Guid id, byte[] concurrencyToken, CancellationToken cancellationToken);
    }
}
