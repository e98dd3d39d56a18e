using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Domain.Services
{
    /// <summary>
    /// Domain rules for device assignments. A person's assignment either names one device or one
    /// device group, and a group assignment also covers devices placed in that group's ancestors'
    /// chain. Nothing is persisted unless a caller asks for it or saves the unit of work itself.
    /// </summary>
    internal sealed class DeviceAssignmentService : IDeviceAssignmentService, IDomainService
    {
        #region Attributes
        // Repository
        private readonly IDeviceGroupRepository _deviceGroupRepository;
        private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;


        #endregion

        #region Constructors
        public DeviceAssignmentService(IDeviceGroupRepository deviceGroupRepository, IDeviceAssignmentRepository deviceAssignmentRepository)
        {
            // Both repositories are required up front, so a missing registration fails at
            // construction rather than on first use.
            _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
            _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
        }
        #endregion
        /// <summary>
        /// Get the assignment(s) for a specific person.
        /// </summary>
        /// <param name="person">The person to get the assignment of. Must not be null.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The assignment(s) found.</returns>
        public Task<IReadOnlyList<DeviceAssignment>> GetDeviceAssignmentForSpecificPersonAsync(Person person, CancellationToken cancellationToken)
        {
            return _deviceAssignmentRepository.GetSpecificPersonAssignmentsAsync(person.Id, cancellationToken);
        }

        /// <summary>
        /// Creates a new device assignment.
        /// </summary>
        ///<param name="person">The Person for which the assignment is being created. Must not be null.</param>
        /// <param name="deviceGroup">The device group to be part of the assignment. Must not be null.</param>
        /// <param name="effectivateChanges">If true changes will be persisted. Default is false.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The device assignment created, or null if one could not be created.</returns>
        public async Task<DeviceAssignment> CreateDeviceAssignmentAsync(Person person, DeviceGroup deviceGroup,
            bool effectivateChanges = false, CancellationToken cancellationToken = default)
        {
            // A refused assignment comes back as null and is never added, but the save below still
            // runs when requested, committing whatever else is pending in the shared unit of work.
            var creationResult = await CreateDeviceAssignmentAsync(person, DeviceAssignmentType.GroupAssignment, deviceGroup: deviceGroup, cancellationToken: cancellationToken);
            if (effectivateChanges)
            {
                await EffectivateChanges(cancellationToken);
            }

            return creationResult;
        }

        /// <summary>
        /// Creates a new device assignment.
        /// </summary>
        ///<param name="person">The Person for which the assignment is being created. Must not be null.</param>
        /// <param name="device">The device to be part of the assignment. Must not be null.</param>
        /// <param name="effectivateChanges">If true changes will be persisted. Default is false.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The device assignment created, or null if one could not be created.</returns>
        public async Task<DeviceAssignment> CreateDeviceAssignmentAsync(Person person, Device device,
            bool effectivateChanges = false, CancellationToken cancellationToken = new())
        {
            // The device goes in the positional device slot and the group stays null, which is
            // what a specific device assignment expects.
            var creationResult = await CreateDeviceAssignmentAsync(person,DeviceAssignmentType.SpecificDeviceAssignment, device, cancellationToken: cancellationToken);
            if (effectivateChanges)
            {
                await EffectivateChanges(cancellationToken);
            }

            return creationResult;
        }

        /// <summary>
        /// Finds the assignment containing a given device.
        /// </summary>
        /// <param name="deviceAssignments">The assignments to look through.</param>
        /// <param name="device">The device to find.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The assignment containing the device, or null if none were found.</returns>
        /// <exception cref="DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException">Thrown when a device is in a device group that doesn't exist.</exception>
        public async Task<DeviceAssignment> GetAssignmentContainingDeviceAsync(IEnumerable<DeviceAssignment> deviceAssignments, Device device, CancellationToken cancellationToken)
        {
            // A direct assignment of the device wins over any group assignment, so a person with
            // both gets the specific one back.
            var deviceAssignment = deviceAssignments.FirstOrDefault(pa => pa.Device != null && pa.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && pa.Device.Equals(device));
            if (deviceAssignment != null)
            {
                return deviceAssignment;
            }

            // The group tree is only loaded when at least one group assignment exists, which keeps
            // lookups for people with only device assignments free of the extra repository call.
            if (deviceAssignments.Any(x => x.DeviceGroup != null && x.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment)))
            {
                var groupsWhereDeviceIsIn = await GetGroupsWhereDeviceIsPlaced(device, cancellationToken);
                // A device with no group yields an empty list here, so it is simply not covered by
                // any group assignment.
                if (groupsWhereDeviceIsIn == null || !groupsWhereDeviceIsIn.Any())
                {
                    return null;
                }

                // Matches on group ID against the device's own group and every ancestor. For
                // example, a device in group C whose parent is B and grandparent is A is covered
                // by an assignment to A, B or C; the first such assignment in the given order is
                // returned.
                return deviceAssignments.FirstOrDefault(x => x.DeviceGroup != null && groupsWhereDeviceIsIn.Select(y => y.Id).Contains(x.DeviceGroup.Id));
            }

            return null;
        }

        /// <summary>
        /// Updates a device assignment to use a new device group.
        /// </summary>
        /// <param name="deviceAssignment">The device assignment to update. Must not be null.</param>
        /// <param name="deviceGroup">The device group to update the device assignment with. Must not be null.</param>
        /// <param name="effectivateChanges">If true changes will be persisted. Default is false.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The result of the update.</returns>
        public Task UpdateDeviceAssignmentAsync(DeviceAssignment deviceAssignment, DeviceGroup deviceGroup,
            bool effectivateChanges = false, CancellationToken cancellationToken = default)
        {
            // Only the tracked entity is changed; with effectivateChanges false the caller must
            // save the unit of work for the change to reach the database.
            deviceAssignment.UpdateDeviceGroup(deviceGroup);
            if (!effectivateChanges)
            {
                return Task.CompletedTask;
            }

            return _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }

        /// <summary>
        /// Updates a device assignment to use a new device.
        /// </summary>
        /// <param name="deviceAssignment">The device assignment to update. Must not be null.</param>
        /// <param name="device">The device to update the device assignment with. Must not be null.</param>
        /// <param name="effectivateChanges">If true changes will be persisted. Default is false.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The result of the update.</returns>
        public Task UpdateDeviceAssignmentAsync(DeviceAssignment deviceAssignment, Device device,
            bool effectivateChanges = false, CancellationToken cancellationToken = default)
        {
            deviceAssignment.UpdateDevice(device);
            if (!effectivateChanges)
            {
                return Task.CompletedTask;
            }

            return _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }

        /// <summary>
        /// Deletes a device assignment
        /// </summary>
        /// <param name="deviceAssignment">The device assignment to delete.</param>
        /// <param name="effectivateChanges">If true changes will be persisted. Default is false.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The result of the delete.</returns>
        /// <exception cref="DatabaseException">Thrown when there is an error regarding the database.</exception>
        public async Task DeleteDeviceAssignmentAsync(DeviceAssignment deviceAssignment,
            bool effectivateChanges = false, CancellationToken cancellationToken = default)
        {
            // The row version is passed so the repository can apply its concurrency check when
            // deleting.
            await _deviceAssignmentRepository.DeleteAsync(deviceAssignment.Id, deviceAssignment.RowVersion, cancellationToken);
            if (effectivateChanges)
            {
                var saveResult = await _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
                if (!saveResult.Successful)
                {
                    throw saveResult.Error?.Exception ?? new DatabaseException();
                }
            }
        }

        /// <summary>
        /// Deletes multiple device assignments.
        /// </summary>
        /// <param name="deviceAssignments">The device assignments to delete.</param>
        /// <param name="effectivateChanges">If true changes will be persisted. Default is false.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The result of the delete.</returns>
        /// <exception cref="DatabaseException">Thrown when there is a database exception.</exception>
        public async Task DeleteDeviceAssignmentsAsync(IEnumerable<DeviceAssignment> deviceAssignments,
            bool effectivateChanges = false, CancellationToken cancellationToken = default)
        {
            await _deviceAssignmentRepository.DeleteManyAsync(deviceAssignments, cancellationToken);
            if (effectivateChanges)
            {
                // As with the single delete, this save result is checked and a failed save is
                // turned into an exception, reusing the inner exception when one is reported.
                var saveResult = await _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
                if (!saveResult.Successful)
                {
                    throw saveResult.Error?.Exception ?? new DatabaseException();
                }
            }
        }

        /// <summary>
        /// Checks if a login ID is already in use by someone else for local device login.
        /// </summary>
        /// <param name="loginId">The login ID to check against.</param>
        /// <param name="personId">The person to exclude from he check.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>True if the login ID is in use, false if not.</returns>
        public async Task<bool> IsLocalDeviceLoginIdAlreadyInUseAsync(string loginId, Guid personId, CancellationToken cancellationToken)
        {
            // Collects the devices assigned to this person, but only while the person is not a
            // multi-device user; for a multi-device user the list is empty and the check below
            // returns false.
            var assignedDevices = await _deviceAssignmentRepository.AllDeviceAssignments
                .AsNoTracking()
                .Include(da => da.Device)
                .Include(da => da.Person)
                .Where(x => x.Person != null && x.Person.IsMultiDeviceUser == false && x.Person.Id == personId)
                .Where(x => x.Device != null)
                .Select(x => x.Device.Id)
                .ToListAsync(cancellationToken);

            // Counts other single-device users on those same devices whose access login ID equals
            // the given one. The person being checked is excluded so re-saving their own login ID
            // is not reported as a clash.
            return await _deviceAssignmentRepository.AllDeviceAssignments
                .AsNoTracking()
                .Include(da => da.Device)
                .Include(da => da.Person).ThenInclude(x=> x.Access)
                .Where(x => x.Device != null && x.Person.Access != null)
                .Where(x => assignedDevices.Contains(x.Device.Id))
                .Where(x => x.Person.IsMultiDeviceUser == false)
                .Where(x => x.Person.Access.LoginID == loginId)
                .Where(x => x.Person.Id != personId)
                .Select(x => x.Person.Id)
                .CountAsync(cancellationToken) > 0;
        }

        /// <summary>
        /// Checks if a specific device assignment belongs to a device already assigned to an other person.
        /// </summary>
        /// <param name="deviceAssignment">Assignment to be validated.</param>
        /// <param name="person">Person related to the device assignment.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>True if the device or group is free to be assigned to this person.</returns>
        /// <exception cref="DeviceAssignmentMissingException">Thrown when the deviceAssignment is missing.</exception>
        /// <exception cref="DeviceAssignmentDeviceNotAssignedToAnyGroupException">Thrown when a device doesn't belong to any group.</exception>
        /// <exception cref="DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException">Thrown when the device is assigned to a group that doesn't exist.</exception>

        internal async Task<bool> EnsureAssignmentCanBeCreated(DeviceAssignment deviceAssignment, Person person, CancellationToken cancellationToken)
        {
            // A null assignment is an error, not a refusal, so callers can tell a bad call from a
            // conflicting assignment.
            if (deviceAssignment == null)
            {
                throw new DeviceAssignmentMissingException(@"A device assignment needs to be provided in order to create.");
            }

            var deviceAssignments = await _deviceAssignmentRepository.GetSpecificPersonAssignmentsAsync(person.Id, cancellationToken);

            //No other assignments -> OK
            if (deviceAssignments == null || !deviceAssignments.Any())
            {
                return true;
            }

            if (deviceAssignment.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && deviceAssignment.Device != null)
            {
                // A device is refused when it is already covered, either directly or through one
                // of the person's group assignments, including groups higher up its parent chain.
                var assignmentFound = await GetAssignmentContainingDeviceAsync(deviceAssignments, deviceAssignment.Device, cancellationToken);
                return assignmentFound == null;
            }

            if (deviceAssignment.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment) && deviceAssignment.DeviceGroup != null)
            {
                // For groups only an identical group is refused; nesting with groups already held
                // is not checked here.
                return !deviceAssignments.Any(pa => pa.DeviceGroup != null && pa.DeviceGroup.Equals(deviceAssignment.DeviceGroup));
            }

            // An assignment whose type does not match the filled-in device or group is refused.
            return false;
        }

        /// <summary>
        /// Gets the list of groups where a device is placed.
        /// </summary>
        /// <param name="device">The device to get the assigned groups for.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The list of groups where the device is placed.</returns>
        /// <exception cref="DeviceAssignmentDeviceNotAssignedToAnyGroupException">Thrown when the device is not member of any group.</exception>
        /// <exception cref="DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException">Thrown when the device is in a group that doesn't exist.</exception>
        private async Task<IEnumerable<DeviceGroup>> GetGroupsWhereDeviceIsPlaced(Device device, CancellationToken cancellationToken)
        {
            // A device outside any group returns an empty list instead of throwing, even though
            // the documentation lists an exception for that case.
            if (device.DeviceGroup == null)
            {
                return Enumerable.Empty<DeviceGroup>();
            }
            // The device's group is resolved against the loaded set of groups so the parent chain
            // is walked on those instances.
            var deviceGroups = await _deviceGroupRepository.GetAllAsync(cancellationToken);
            if (deviceGroups == null || !deviceGroups.Any())
            {
                throw new DeviceAssignmentDeviceNotAssignedToAnyGroupException(@"There are no device groups.");
            }
            var deviceGroupToTest = deviceGroups.FirstOrDefault(x => x.Equals(device.DeviceGroup));
            if (deviceGroupToTest == null)
            {
                throw new DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException(@"The device has a device group that does not exist.");
            }

            // The result starts with the device's own group and continues up through its parents.
            return GetGroupsWhereDeviceIsPlaced(deviceGroupToTest);
        }

        /// <summary>
        /// Retrieves all the groups where a specific group is.
        /// </summary>
        /// <param name="deviceGroup">The device group to get the parents for.</param>
        /// <param name="deviceGroups">The list of parent device groups to be appended with the result. Can be null.</param>
        /// <returns>A list parent device groups.</returns>
        private static List<DeviceGroup> GetGroupsWhereDeviceIsPlaced(DeviceGroup deviceGroup, List<DeviceGroup> deviceGroups = null)
        {
            // The same list is passed down the recursion so every level appends to one result.
            if (deviceGroups == null)
            {
                deviceGroups = new List<DeviceGroup>();
            }

            deviceGroups.Add(deviceGroup);

            // Recursion stops at a group without a parent; a cycle in the parent links would never
            // end.
            if (deviceGroup.ParentDeviceGroup != null)
            {
                GetGroupsWhereDeviceIsPlaced(deviceGroup.ParentDeviceGroup, deviceGroups);
            }

            return deviceGroups;
        }

        /// <summary>
        /// Creates a new device assignment.
        /// </summary>
        ///<param name="person">The Person for which the assignment is being created. Must not be null.</param>
        /// <param name="assignmentType">The assignment type.</param>
        /// <param name="device">The device to be part of the assignment. Can be null if the assigment type is group assignment.</param>
        /// <param name="deviceGroup">The device group to be part of the assignment. Can be null if the assigment type is specific device assignment.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The device assignment created, or null if one could not be created.</returns>
        /// <exception cref="DeviceAssignmentConstructorException">Thrown when the assignment type doesn't correspond with the parameters.</exception>
        /// <exception cref="DatabaseException">Thrown when there is a database error.</exception>
        private async Task<DeviceAssignment> CreateDeviceAssignmentAsync(Person person, DeviceAssignmentType assignmentType,
            Device device = null, DeviceGroup deviceGroup = null, CancellationToken cancellationToken = default)
        {
            var deviceAssignment = new DeviceAssignment(person, device, deviceGroup, assignmentType);
            var canBeCreated = await EnsureAssignmentCanBeCreated(deviceAssignment, person, cancellationToken);
            if (!canBeCreated)
            {
                return null;
            }

            await _deviceAssignmentRepository.AddAsync(deviceAssignment, cancellationToken);
            return deviceAssignment;
        }
        /// <summary>
        /// Saves the current unit of work.
        /// </summary>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The response of the save.</returns>
        private Task<Models.DomainResponse> EffectivateChanges(CancellationToken cancellationToken)
        {
            return _deviceAssignmentRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
        }
    }
}
