/*
 * Immutable MediatR request pairing synchronization data with device assignments created for
 * reference panel users, validated at construction so its handler gets non-null inputs.
 */
namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
    using Ixdalin.VALVOZA.Models.Synchronization;
    using MediatR;

    internal sealed record SynchronizeDeleteUsersCommand : IRequest<SynchronizationMediatorResponse>
    {
        public SynchronizeDeleteUsersCommand(SynchronizationData synchronizationData, IEnumerable<DeviceAssignment> createdDeviceAssignments)
        {
            if (createdDeviceAssignments == null)
            {
                throw new ArgumentNullException(nameof(createdDeviceAssignments));
            }

            // An empty sequence passes; a single assignment whose person is not a reference panel
            // user rejects the whole command.
            if (createdDeviceAssignments.Any(x => !x.Person.IsReferencePanelUser))
            {
                throw new ArgumentException("There are assignments that do not belong to a reference user.");
            }

            this.SynchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));
            // The sequence is kept as passed, so a deferred query is enumerated again by later
            // consumers.
            this.CreatedDeviceAssignments = createdDeviceAssignments;
        }

        public SynchronizationData SynchronizationData { get; }

        public IEnumerable<DeviceAssignment> CreatedDeviceAssignments { get; }
    }
}
