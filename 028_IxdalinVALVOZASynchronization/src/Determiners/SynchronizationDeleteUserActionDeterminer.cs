/*
 * Works out which users on one panel should be deleted. A panel user is chosen when it has no
 * flattened assignment for this device or only a deleted one, has no created assignment for this
 * device, and its login ID falls within the multi-user ranges. Each chosen user becomes a delete
 * action carrying the ID of the first matching flattened assignment, or null when none matches.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.Synchronization.Extensions;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal sealed class SynchronizationDeleteUserActionDeterminer : ISynchronizationDeleteUserActionDeterminer
{
    public IReadOnlyList<DeleteUserAction> DetermineActions(Device device, MapUserModelList currentDeviceData, IEnumerable<FlattenedDeviceAssignment> assignments, IEnumerable<MultiUserRange> ranges, IEnumerable<DeviceAssignment> createdAssignments)
    {
        // An empty or missing user list on the panel gives no actions.
        if (currentDeviceData.Users is null || currentDeviceData.Users.Count <= 0)
        {
            return new List<DeleteUserAction>();
        }

        var deviceAssignments = assignments.Where(x => x.DeviceId.Equals(device.Id)).ToList();
        // A created assignment for this device shields a panel user from deletion even when the
        // flattened assignments lack that user.
        var createdDeviceAssignments = createdAssignments.Where(x => x.Device is not null && x.Device.Equals(device)).ToList();

        return currentDeviceData.Users
            .Where(x => 
                        {
                            var userExistsInAssignments = deviceAssignments.Select(d => d.LoginID).Contains(x.Key);
                            // The deleted check matches on the user's Id field, while the
                            // existence check matches on the dictionary key.
                            var isDeleted = deviceAssignments.Exists(y => y.IsDeleted && y.LoginID == x.Value.Id);

                            if (!userExistsInAssignments || isDeleted)
                            {
                                var userHasMatchingCreatedDeviceAssignment =
                                    createdDeviceAssignments.Select(g => g.Person.Access?.LoginID).Contains(x.Key);
                                if (userHasMatchingCreatedDeviceAssignment == false)
                                {
                                    // A key that does not parse becomes 0, so such a user is
                                    // deleted only if 0 is among the multi-user IDs.
                                    return ranges.GetMultiUserIds().Contains(CastLoginIDToInt(x.Key));
                                }
                            }
                            return false;
                        })
            .Select(x => new DeleteUserAction(device, new MapDeleteUserModel() { Id = x.Key }, deviceAssignments.Find(y => y.LoginID == x.Key)?.DeviceAssignmentId))
            .ToList();
    }

    private static int CastLoginIDToInt(string value)
    {
        return int.TryParse(value, out int res) ? res : 0;
    }
}
