/*
 * Declares the service that manages device assignments for a person. It reads a person's
 * assignments, searches a given set for one that covers a device, creates or repoints an
 * assignment to either a whole device group or a single device, and deletes one or many. Each
 * create, update and delete takes an effectivateChanges flag that defaults to false. A further
 * check tells whether a local device login id is already in use.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.Services
{
    public interface IDeviceAssignmentService : IDomainService
    {
        Task<IReadOnlyList<DeviceAssignment>> GetDeviceAssignmentForSpecificPersonAsync(Person person, CancellationToken cancellationToken);
        /// <summary>
        /// Searches the collection the caller passes in rather than loading assignments itself, and
        /// returns null when none of them contains the device.
        /// </summary>
        Task<DeviceAssignment?> GetAssignmentContainingDeviceAsync(IEnumerable<DeviceAssignment> deviceAssignments, Device device, CancellationToken cancellationToken);
        /// <summary>
        /// The create and update members come in pairs that differ only in the target: a
        /// DeviceGroup or a single Device.
        /// </summary>
        Task<DeviceAssignment> CreateDeviceAssignmentAsync(Person person, DeviceGroup deviceGroup, bool effectivateChanges = false, CancellationToken cancellationToken = default);
        Task<DeviceAssignment> CreateDeviceAssignmentAsync(Person person, Device device, bool effectivateChanges = false, CancellationToken cancellationToken = default);
        Task UpdateDeviceAssignmentAsync(DeviceAssignment deviceAssignment, DeviceGroup deviceGroup, bool effectivateChanges = false, CancellationToken cancellationToken = default);
        Task UpdateDeviceAssignmentAsync(DeviceAssignment deviceAssignment, Device device, bool effectivateChanges = false, CancellationToken cancellationToken = default);
        Task DeleteDeviceAssignmentAsync(DeviceAssignment deviceAssignment, bool effectivateChanges = false, CancellationToken cancellationToken = default);
        /// <summary>
        /// The bulk form of DeleteDeviceAssignmentAsync, sharing the same effectivateChanges
        /// default.
        /// </summary>
        Task DeleteDeviceAssignmentsAsync(IEnumerable<DeviceAssignment> deviceAssignments, bool effectivateChanges = false, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes the person's id along with the login id, so the answer concerns that person and
        /// that login id together.
        /// </summary>
        Task<bool> IsLocalDeviceLoginIdAlreadyInUseAsync(string loginId, Guid personId, CancellationToken cancellationToken);
    }
}
