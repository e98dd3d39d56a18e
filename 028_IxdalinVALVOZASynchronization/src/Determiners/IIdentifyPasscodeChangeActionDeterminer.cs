/*
 * Declares the contract that picks the PasscodeChangeAction for one person, given every person's
 * device assignments, the cached data of each panel and the devices belonging to each device
 * group.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal interface IIdentifyPasscodeChangeActionDeterminer
{
    PasscodeChangeAction DetermineAction(Person person,
        IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> deviceAssignments,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups);
}
