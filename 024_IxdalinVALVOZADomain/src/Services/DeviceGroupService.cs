using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.Exceptions.Database;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using System.Diagnostics.CodeAnalysis;
using Ixdalin.VALVOZA.Domain.Exceptions;
using Ixdalin.VALVOZA.Domain.SeedWork;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Domain.Services
{
    /// <summary>
    /// Device group operations that must also take care of assignments pointing at a group.
    /// </summary>
    internal sealed class DeviceGroupService : IDeviceGroupService, IDomainService
    {
        #region Attributes
        // Repository
        private readonly IDeviceGroupRepository _deviceGroupRepository;
        private readonly IDeviceAssignmentRepository _deviceAssignmentRepository;


        #endregion

        #region Constructors
        public DeviceGroupService(IDeviceGroupRepository deviceGroupRepository, IDeviceAssignmentRepository deviceAssignmentRepository)
        {
            _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
            _deviceAssignmentRepository = deviceAssignmentRepository ?? throw new ArgumentNullException(nameof(deviceAssignmentRepository));
        }
        #endregion

        /// <summary>
        /// Gets assignments that are using the device group.
        /// </summary>
        /// <param name="deviceGroup">The device group to use.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The  assignment(s) found.</returns>
        public Task<IReadOnlyList<DeviceAssignment>> GetAssignmentsAsync(DeviceGroup deviceGroup, CancellationToken cancellationToken)
        {
            return _deviceAssignmentRepository.GetSpecificDeviceGroupAssignmentsAsync(deviceGroup.Id, cancellationToken);
        }

        /// <summary>
        /// Deletes a device group.
        /// </summary>
        /// <param name="id">The device group to be deleted ID. Must not be null.</param>
        /// <param name="concurrencyToken">The device group concurrency token.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <exception cref="DeviceGroupNotFoundException">Thrown when device group with given ID is not found.</exception>
        /// <exception cref="DatabaseException">Thrown setting one or more device assignments to null fails due to a database error.</exception>
        public async Task DeleteAsync(Guid id, byte[] concurrencyToken, CancellationToken cancellationToken)
        {
            // The group is loaded first so a missing ID raises a not-found error rather than
            // reaching the repository delete.
            var deviceGroup = await GetAsync(id, cancellationToken);
            if (deviceGroup == null)
            {
                throw new DeviceGroupNotFoundException($"Device group with ID {id} was not found.");
            }

            // Assignments using the group are removed before the group in the same unit of work,
            // so no assignment is left referring to a deleted group.
            var assignments = await GetAssignmentsAsync(deviceGroup, cancellationToken);
            if (assignments != null && assignments.Any())
            {
                await DeleteAssignments(assignments, cancellationToken);
            }

            await _deviceGroupRepository.DeleteAsync(id, concurrencyToken, cancellationToken);
            // One save commits both the assignment deletions and the group deletion, and a failed
            // save is raised as an exception.
            var response = await _deviceGroupRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

            if (!response.Successful)
            {
                throw response.Error?.Exception ?? new DatabaseException($"Failed to persist device group deletion for device group with ID: {id}");
            }
        }

        /// <summary>
        /// Get a device group by its ID.
        /// </summary>
        /// <param name="id">The device group ID. Must not be null.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>The device group to be found based on its ID.</returns>
        public Task<DeviceGroup> GetAsync(Guid id, CancellationToken cancellationToken)
        {
            return _deviceGroupRepository.GetAsync(id, cancellationToken);
        }

        /// <summary>
        /// Checks if device group contains any device assignments
        /// </summary>
        /// <param name="deviceGroup">Device group to be checked for device assignments.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <returns>True if there are assignments related to the device group, otherwise false.</returns>
        public Task<bool> ContainsAssignmentsAsync(DeviceGroup deviceGroup, CancellationToken cancellationToken)
        {
            // Compares IDs rather than entities so the condition can run as a database query.
            return _deviceAssignmentRepository.AllDeviceAssignments.AnyAsync(x => x.DeviceGroup != null && x.DeviceGroup.Id == deviceGroup.Id, cancellationToken);
        }

        /// <summary>
        /// Deletes multiple device assignments.
        /// </summary>
        /// <param name="assignments">The device assignments to delete.</param>
        /// <param name="cancellationToken">Propagates notification that operations should be canceled.</param>
        /// <exception cref="DatabaseException">Thrown when there is a database exception.</exception>
        private Task DeleteAssignments(IReadOnlyList<DeviceAssignment> assignments, CancellationToken cancellationToken)
        {
            // Only marks the assignments for deletion; DeleteAsync saves them together with the
            // group.
            return _deviceAssignmentRepository.DeleteManyAsync(assignments, cancellationToken);
        }
    }
    
}
