/*
 * Carries the target parent group id and the group entries whose checked flags decide which groups
 * sit directly under it; an empty id or a null list is rejected, while an empty list is accepted.
 */
namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands;

using System;
using System.Collections.Generic;

using MediatR;

using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Models.Devices;

internal sealed record MoveGroupsIntoGroupCommand : IRequest<ResultModel>
{
  public MoveGroupsIntoGroupCommand(Guid deviceGroupId, List<Group> groups)
  {
    if (deviceGroupId.Equals(Guid.Empty))
    {
      throw new ArgumentException($"{nameof(deviceGroupId)} cannot be empty.", nameof(deviceGroupId));
    }

    DeviceGroupId = deviceGroupId;
    Groups = groups ?? throw new ArgumentNullException(nameof(groups));
  }

  public Guid DeviceGroupId { get; }
  public List<Group> Groups { get; }
}
