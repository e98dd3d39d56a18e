/*
 * Collects the devices a person's assignments reach, pairing each with the assignment that brought
 * it in, so derived determiners can compare them against panel data. Specific device assignments
 * come first, followed by every device of each assigned group. The same device can appear more
 * than once when several assignments reach it.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal abstract class SynchronizationMultiDeviceUserDataActionDeterminerBase
{
    protected static List<DeviceToSynchronize> GetDevicesFromAssignments(
        Person person,
        IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> deviceAssignments,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
    {
        var devices = new List<DeviceToSynchronize>();
        // A person with no entry in the assignment map gets no devices.
        if (!deviceAssignments.ContainsKey(person))
        {
            return devices;
        }

        List<DeviceToSynchronize>? specificDeviceAssignmentDevices = GetSpecificDeviceAssignmentDevices(deviceAssignments[person]);
        if (specificDeviceAssignmentDevices?.Count > 0)
        {
            devices.AddRange(specificDeviceAssignmentDevices);
        }

        List<DeviceToSynchronize>? groupDeviceAssignmentDevices = GetGroupDeviceAssignmentDevices(deviceAssignments[person], devicesOfDeviceGroups);
        if (groupDeviceAssignmentDevices?.Count > 0)
        {
            devices.AddRange(groupDeviceAssignmentDevices);
        }

        return devices;
    }

    private static List<DeviceToSynchronize> GetSpecificDeviceAssignmentDevices(IReadOnlyList<DeviceAssignment> deviceAssignments)
    {
        var devices = new List<DeviceToSynchronize>();
        // Only specific assignments that actually reference a device are kept.
        foreach (var deviceAssignment in deviceAssignments
            .Where(x => x.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment))
            .Where(x => x?.Device != null))
        {
            devices.Add(new DeviceToSynchronize(deviceAssignment.Device, deviceAssignment));
        }

        return devices;
    }

    private static List<DeviceToSynchronize> GetGroupDeviceAssignmentDevices(
        IReadOnlyList<DeviceAssignment> deviceAssignments,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
    {
        var devices = new List<DeviceToSynchronize>();
        foreach (var deviceAssignment in deviceAssignments
            .Where(x => x.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment))
            .Where(x => x?.DeviceGroup != null))
        {
            // The group must be a key of devicesOfDeviceGroups, or the indexer throws. A null or
            // empty device list for the group adds nothing.
            IReadOnlyList<Device> currentDevices = devicesOfDeviceGroups[deviceAssignment.DeviceGroup];
            if (currentDevices is not null && currentDevices.Any())
            {
                // Each device of the group is paired with the group assignment, so later actions
                // know which assignment caused them.
                devices.AddRange(currentDevices.Select(device => new DeviceToSynchronize(device, deviceAssignment)));
            }
        }

        return devices;
    }
}
