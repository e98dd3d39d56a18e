using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

/// <summary>
/// Represents a command to delete users in the MAP system with the provided device assignments 
/// </summary>
internal sealed record SynchronizeDeleteUsersCommand : IRequest<SynchronizationMediatorResponse>
{
    /// <summary>
    /// Initialize a new instance of <see cref="SynchronizeDeleteUsersCommand"/>
    /// </summary>
    /// <param name="synchronizationData">The synchronization data</param>
    /// <param name="createdDeviceAssignments">The resolved device assignments</param>
    public SynchronizeDeleteUsersCommand(SynchronizationData synchronizationData, IEnumerable<DeviceAssignment> createdDeviceAssignments) 
    {
        ArgumentNullException.ThrowIfNull(createdDeviceAssignments);

        // An empty sequence passes, and only when every assignment's person is a reference panel
        // user does construction succeed.
        if (createdDeviceAssignments.Any(x => x.Person.IsReferencePanelUser == false))
        {
            throw new ArgumentException("There are assignments that do not belong to a reference user.");
        }

        // This check runs after the assignment checks, so when both inputs are invalid the
        // assignment error is the one thrown.
        this.SynchronizationData = synchronizationData ?? throw new ArgumentNullException(nameof(synchronizationData));
        
        // The sequence is stored as given, so a deferred query is enumerated again by each
        // consumer.
        this.CreatedDeviceAssignments = createdDeviceAssignments;
    }
    
    /// <summary>
    /// The user synchronization data
    /// </summary>
    public SynchronizationData SynchronizationData { get; }
    
    /// <summary>
    /// The resolved device assignments 
    /// </summary>
    public IEnumerable<DeviceAssignment> CreatedDeviceAssignments { get; }
}
