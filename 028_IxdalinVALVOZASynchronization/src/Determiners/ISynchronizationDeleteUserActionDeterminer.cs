/*
 * Declares the contract that works out DeleteUserAction items for one device from the users
 * currently on it, the flattened and the newly created assignments, and the multi-user ranges.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal interface ISynchronizationDeleteUserActionDeterminer
{
    IReadOnlyList<DeleteUserAction> DetermineActions(Device device,
        MapUserModelList currentDeviceData,
        IEnumerable<FlattenedDeviceAssignment> assignments,
        IEnumerable<MultiUserRange> ranges,
        IEnumerable<DeviceAssignment> createdAssignments);
}
