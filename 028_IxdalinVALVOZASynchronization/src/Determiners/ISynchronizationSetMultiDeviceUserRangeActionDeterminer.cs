/*
 * Declares the contract that derives SetMultiDeviceUserRangeAction items from the cached data of
 * every panel and the given multi-user ranges.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal interface ISynchronizationSetMultiDeviceUserRangeActionDeterminer
{
    IReadOnlyList<SetMultiDeviceUserRangeAction> DetermineActions(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData,
        IReadOnlyList<MultiUserRange> ranges);
}
