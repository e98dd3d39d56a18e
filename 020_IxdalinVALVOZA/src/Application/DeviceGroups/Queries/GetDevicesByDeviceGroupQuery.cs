using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Queries;

/// <summary>
/// Every device, those of the given group ticked.
/// </summary>
internal sealed record GetDevicesByDeviceGroupQuery(Guid DeviceGroupId) : IRequest<ResultModel<List<DeviceConfig>>>;
