/*
 * Carries the target group id and the device entries whose checked flags decide membership of that
 * group; an empty id or a null list is rejected, while an empty list is accepted.
 */
namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands;

using System;
using System.Collections.Generic;

using MediatR;

using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;

internal sealed record MoveDevicesIntoGroupCommand : IRequest<ResultModel>
{
  public MoveDevicesIntoGroupCommand(Guid deviceGroupId, List<DeviceConfig> devices)
  {
    if (deviceGroupId.Equals(Guid.Empty))
    {
      throw new ArgumentException($"{nameof(deviceGroupId)} cannot be empty.", nameof(deviceGroupId));
    }

    DeviceGroupId = deviceGroupId;
    Devices = devices ?? throw new ArgumentNullException(nameof(devices));
  }

  public Guid DeviceGroupId { get; }
  public List<DeviceConfig> Devices { get; }
}
