using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Models;

namespace Ixdalin.VALVOZA.Synchronization.Determiners;

/// <summary>
/// Sets the multi-device user ranges on a device, against the device's current range sync id.
/// </summary>
internal sealed record SetMultiDeviceUserRangeAction(Device DeviceToSetRange, IReadOnlyList<MultiUserRange> Ranges, long MultiDeviceUserRangeSyncID);
