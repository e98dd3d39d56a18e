using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;

namespace Ixdalin.VALVOZA.Application.Devices.Queries;

/// <summary>
/// A page of devices, filtered and sorted; every filter is optional.
/// </summary>
internal sealed record GetDevicesQuery : IRequest<ResultModel<DeviceListModel>>
{
    public DeviceSortOrder? SortOrder { get; init; }

    public NextCursor NextCursor { get; init; } = new();

    public DeviceGroupFilter? DeviceGroupFilter { get; init; }

    public SynchronizationStateFilter? SynchronizationStateFilter { get; init; }

    public string? Search { get; init; }

    public DeviceCreationTimeFilter? DeviceCreationTimeFilter { get; init; }

    public bool? SecureFilter { get; init; }
}

/// <summary>
/// Whether any person is assigned to the device.
/// </summary>
internal sealed record CheckDeviceForAssignmentQuery(Guid DeviceId) : IRequest<ResultModel<bool>>;
