/*
 * Makes the checked groups the direct children of one parent group and renumbers the top-level
 * groups and that parent's children. Handle loads every group that is checked or already a child
 * of the target and fetches the target once. ChangeParentDeviceGroups reparents the loaded groups,
 * and the result is saved. Handle then reloads both levels sorted by order and name, renumbers
 * them from 1 with ResetDeviceGroupOrder, and saves again. Groups that move in or out first get
 * order 32767, so they sort after groups with lower orders.
 */
namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands;

using MediatR;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

internal sealed class MoveGroupsIntoGroupCommandHandler : IRequestHandler<MoveGroupsIntoGroupCommand, ResultModel>
{
  private readonly ILogger<MoveGroupsIntoGroupCommandHandler> _logger;
  private readonly IDeviceGroupRepository _deviceGroupRepository;

  public MoveGroupsIntoGroupCommandHandler(
    ILogger<MoveGroupsIntoGroupCommandHandler> logger,
    IDeviceGroupRepository deviceGroupRepository)
  {
    _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
  }

  public async Task<ResultModel> Handle(MoveGroupsIntoGroupCommand request, CancellationToken cancellationToken)
  {
    if (request == null)
    {
      throw new ArgumentNullException(nameof(request));
    }

    _logger.LogInformation("Called Handle for {Handler}.", nameof(MoveGroupsIntoGroupCommandHandler));

    try
    {
      // DeviceGroupID is nullable, which gives the List<Guid?> passed to ChangeParentDeviceGroups.
      var groupCheckedIds = request.Groups.Where(d => d.IsChecked).Select(d => d.DeviceGroupID).ToList();

      // Include loads ParentDeviceGroup so the current parent id can be compared during
      // reparenting.
      var editGroups = await _deviceGroupRepository.AllDeviceGroups
        .Include(x => x.ParentDeviceGroup)
        .Where(dg => (dg.ParentDeviceGroup != null && dg.ParentDeviceGroup.Id == request.DeviceGroupId) || groupCheckedIds.Contains(dg.Id))
        .ToListAsync(cancellationToken);

      // Shared by every checked group; it is null when no group has this id.
      var newParentDeviceGroup =
        await _deviceGroupRepository.AllDeviceGroups.FirstOrDefaultAsync(x => x.Id == request.DeviceGroupId, cancellationToken);

      ChangeParentDeviceGroups(editGroups, groupCheckedIds, request, newParentDeviceGroup);

      // Saved before the reload queries so they see the new parents.
      await _deviceGroupRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

      // Example: top-level orders 1, 3 and 32767 for a group just moved out become 1, 2, 3; equal
      // orders fall back to Name.
      var oldGroupDeviceGroup = await _deviceGroupRepository.AllDeviceGroups
        .Where(dv => dv.ParentDeviceGroup == null)
        .OrderBy(dv => dv.Order)
        .ThenBy(dv => dv.Name)
        .ToListAsync(cancellationToken);
      ResetDeviceGroupOrder(oldGroupDeviceGroup);

      var newGroupDeviceGroup = await _deviceGroupRepository.AllDeviceGroups
        .Where(dv => dv.ParentDeviceGroup != null && dv.ParentDeviceGroup.Id == request.DeviceGroupId)
        .OrderBy(dv => dv.Order)
        .ThenBy(dv => dv.Name)
        .ToListAsync(cancellationToken);
      ResetDeviceGroupOrder(newGroupDeviceGroup);

      var response = await _deviceGroupRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

      if (!response.Successful)
      {
        return response.Error!.ToFailureResult();
      }

      return ResultModel.SuccessResult();
    }
    catch (Exception e)
    {
      _logger.LogError(e, "{Handler} failed.", nameof(MoveGroupsIntoGroupCommandHandler));
      return ResultModel.FailureResult(e);
    }
  }

  /// <summary>
  /// Numbers an already sorted list 1, 2, 3 in list order; an empty list is left untouched.
  /// </summary>
  private static void ResetDeviceGroupOrder(List<DeviceGroup> orderedGroups)
  {
    var order = 1;
    orderedGroups.ForEach(d => d.ChangeOrder(order++));
  }

  private static void ChangeParentDeviceGroups(
    List<DeviceGroup> editGroups,
    List<Guid?> groupCheckedIds,
    MoveGroupsIntoGroupCommand request,
    DeviceGroup? newParentDeviceGroup)
  {
    foreach (var deviceGroup in editGroups)
    {
      if (groupCheckedIds.Contains(deviceGroup.Id))
      {
        // Unlike the device handler, a group coming from the top level also gets 32767 here, so
        // every newcomer sorts after existing children with lower orders.
        if (deviceGroup.ParentDeviceGroup == null || deviceGroup.ParentDeviceGroup.Id != request.DeviceGroupId)
        {
          deviceGroup.ChangeOrder(32767);
        }

        deviceGroup.ChangeParentDeviceGroup(newParentDeviceGroup);
      }
      else
      {
        // An unchecked group is loaded only because its parent is the target, so it is always sent
        // to the end of the top level.
        if (deviceGroup.ParentDeviceGroup != null)
        {
          deviceGroup.ChangeOrder(32767);
        }

        deviceGroup.ChangeParentDeviceGroup(null);
      }
    }
  }
}
