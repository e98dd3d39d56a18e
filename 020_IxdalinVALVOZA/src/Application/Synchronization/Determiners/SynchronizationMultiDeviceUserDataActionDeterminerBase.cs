/*
 * Expands a person's device assignments into a flat list of device and assignment pairs for
 * synchronization. Specific device assignments contribute their own device, while group
 * assignments contribute every device listed for that group in devicesOfDeviceGroups, each paired
 * with the group assignment. Specific devices are listed first, then group devices. Nothing is
 * de-duplicated, so a device reached through several assignments appears once per assignment.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.VALVOZA.Application.Synchronization.Determiners
{
    /// <summary>
    /// The <see cref="SynchronizationMultiDeviceUserDataActionDeterminerBase"/> class
    /// serves as a base class to <see cref="SynchronizationMultiDeviceUserDataActionDeterminer"/>.
    /// </summary>
    internal class SynchronizationMultiDeviceUserDataActionDeterminerBase
    {
        protected static List<DeviceToSynchronize> GetDevicesFromAssignments(Person person, IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> deviceAssignments,
            IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
        {
            // A person with no entry in deviceAssignments gets an empty list instead of a
            // KeyNotFoundException from the indexer below.
            if (!deviceAssignments.ContainsKey(person))
            {
                return new List<DeviceToSynchronize>();
            }

            var devices = new List<DeviceToSynchronize>();

            var specificDeviceAssignmentsDevices = GetSpecificDeviceAssignmentDevices(deviceAssignments[person]);
            if (specificDeviceAssignmentsDevices != null && specificDeviceAssignmentsDevices.Any())
            {
                devices.AddRange(specificDeviceAssignmentsDevices);
            }

            var groupDeviceAssignmentsDevices = GetGroupDeviceAssignmentDevices(deviceAssignments[person], devicesOfDeviceGroups);
            if (groupDeviceAssignmentsDevices != null && groupDeviceAssignmentsDevices.Any())
            {
                devices.AddRange(groupDeviceAssignmentsDevices);
            }

            return devices;
        }

        private static IEnumerable<DeviceToSynchronize> GetSpecificDeviceAssignmentDevices(IReadOnlyList<DeviceAssignment> deviceAssignments)
        {
            var devices = new List<DeviceToSynchronize>();

            // Specific assignments whose Device is null are skipped.
            foreach (var assignment in deviceAssignments.Where(x => x.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment)))
            {
                if (assignment.Device != null)
                {
                    devices.Add(new DeviceToSynchronize(assignment.Device, assignment));
                }
            }

            return devices;
        }

        private static IEnumerable<DeviceToSynchronize> GetGroupDeviceAssignmentDevices(IReadOnlyList<DeviceAssignment> deviceAssignments,
            IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
        {
            var devices = new List<DeviceToSynchronize>();

            foreach (var deviceAssignment in deviceAssignments.Where(x => x.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment)))
            {
                if (deviceAssignment.DeviceGroup != null)
                {
                    // The indexer requires every assigned group to have an entry in
                    // devicesOfDeviceGroups, otherwise KeyNotFoundException is thrown; a null or
                    // empty device list simply adds nothing.
                    var devicePerGroup = devicesOfDeviceGroups[deviceAssignment.DeviceGroup];

                    if (devicePerGroup?.Any() == true)
                    {
                        // Every device of the group is paired with the same group assignment, so a
                        // group of three devices yields three entries.
                        devices.AddRange(devicePerGroup.Select(device => new DeviceToSynchronize(device, deviceAssignment)));
                    }
                }
            }

            return devices;
        }
    }
}
