/*
 * Pairs the device column to sort on with the sorting direction to apply.
 */
using Ixdalin.VALVOZA.Common.Models;

namespace Ixdalin.VALVOZA.Models.Devices;

public sealed class DeviceSortOrder
{
    public DeviceOrderColumn OrderColumn { get; init; }

    public SortingDirections SortingDirection { get; init; }
}
