/*
 * Declares the contract that returns the MultiDeviceUserSynchronizationAction list for one person,
 * from all persons' device assignments, the cached panel data per device and the devices of each
 * device group.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal interface ISynchronizationMultiDeviceUserDataActionDeterminer
{
    IReadOnlyList<MultiDeviceUserSynchronizationAction> DetermineActions(
        Person person,
        IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> deviceAssignments,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups);
}
