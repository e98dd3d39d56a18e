/*
 * Declares the contract that turns one person's device assignments, the cached panel data, the
 * devices of each device group and the multi-user ranges into that person's list of
 * CreateUserAction items.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal interface ISynchronizationCreateUserActionDeterminer
{
    IReadOnlyList<CreateUserAction> DetermineActions(Person person,
        IReadOnlyList<DeviceAssignment> personAssignments,
        IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups,
        IReadOnlyList<MultiUserRange> ranges);
}
