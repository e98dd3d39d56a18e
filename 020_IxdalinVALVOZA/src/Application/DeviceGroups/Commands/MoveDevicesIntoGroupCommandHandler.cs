/*
 * Makes the checked devices the membership of one device group and renumbers the target group and
 * the ungrouped devices. Handle loads every device that is checked or already in the target group.
 * UpdateOrderAsync moves checked ones in and turns unchecked members out to no group, and the
 * result is saved. Handle then reloads both sets sorted by order and name, rewrites their orders
 * from 1 through ResetDeviceOrder, and saves again. Devices leaving the target or arriving from
 * another group first get int.MaxValue, so renumbering puts them last.
 */
namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands;

using MediatR;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;

using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Extensions;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

internal sealed class MoveDevicesIntoGroupCommandHandler : IRequestHandler<MoveDevicesIntoGroupCommand, ResultModel>
{
  private readonly ILogger<MoveDevicesIntoGroupCommandHandler> _logger;
  private readonly IDeviceRepository _deviceRepository;
  private readonly IDeviceGroupRepository _deviceGroupRepository;

  public MoveDevicesIntoGroupCommandHandler(
    ILogger<MoveDevicesIntoGroupCommandHandler> logger,
    IDeviceRepository deviceRepository,
    IDeviceGroupRepository deviceGroupRepository)
  {
    _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
    _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
  }

  public async Task<ResultModel> Handle(MoveDevicesIntoGroupCommand request, CancellationToken cancellationToken)
  {
    if (request == null)
    {
      throw new ArgumentNullException(nameof(request));
    }

    _logger.LogInformation("Called Handle for {Handler}.", nameof(MoveDevicesIntoGroupCommandHandler));

    try
    {
      // Unchecked entries are dropped; MapDeviceID is nullable, which gives the List<Guid?> that
      // UpdateOrderAsync expects.
      var deviceCheckedIds = request.Devices.Where(d => d.IsChecked).Select(d => d.MapDeviceID).ToList();

      // The filter picks current members, which may be removed, and checked devices wherever they
      // sit; Include loads DeviceGroup so its id can be compared.
      var devices = await _deviceRepository.AllDevices
        .Include(x => x.DeviceGroup)
        .Where(dv => (dv.DeviceGroup != null && dv.DeviceGroup.Id == request.DeviceGroupId) || deviceCheckedIds.Contains(dv.Id))
        .ToListAsync(cancellationToken);

      foreach (var device in devices)
      {
        await UpdateOrderAsync(request, device, deviceCheckedIds, cancellationToken);
      }

      // Saved first so the queries below see the new group assignments.
      await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

      // Example: ungrouped orders 1, 2 and int.MaxValue for a device just removed become 1, 2, 3;
      // equal orders fall back to Name.
      var oldGroupDevices = await _deviceRepository.AllDevices
        .Where(dv => dv.DeviceGroup == null)
        .OrderBy(dv => dv.Order)
        .ThenBy(dv => dv.Name)
        .ToListAsync(cancellationToken);
      ResetDeviceOrder(oldGroupDevices);

      var newGroupDevices = await _deviceRepository.AllDevices
        .Where(dv => dv.DeviceGroup != null && dv.DeviceGroup.Id == request.DeviceGroupId)
        .OrderBy(dv => dv.Order)
        .ThenBy(dv => dv.Name)
        .ToListAsync(cancellationToken);
      ResetDeviceOrder(newGroupDevices);

      var response = await _deviceRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

      // A save failure is turned into a failure result from its error instead of being thrown.
      if (!response.Successful)
      {
        return response.Error!.ToFailureResult();
      }

      return ResultModel.SuccessResult();
    }
    catch (Exception e)
    {
      _logger.LogError(e, "{Handler} failed.", nameof(MoveDevicesIntoGroupCommandHandler));
      return ResultModel.FailureResult(e);
    }
  }

  /// <summary>
  /// Expects an already sorted list and numbers it 1, 2, 3 in list order; an empty list is left
  /// untouched.
  /// </summary>
  private static void ResetDeviceOrder(List<Device> orderedDevices)
  {
    var order = 1;
    orderedDevices.ForEach(d => d.ChangeOrder(order++));
  }

  private async Task UpdateOrderAsync(MoveDevicesIntoGroupCommand request, Device device, List<Guid?> deviceCheckedIds, CancellationToken cancellationToken)
  {
    if (deviceCheckedIds.Contains(device.Id))
    {
      // A checked device already in the target keeps its order, as does an ungrouped one; only one
      // from another group is pushed to the end.
      if (device.DeviceGroup != null && device.DeviceGroup.Id != request.DeviceGroupId)
      {
        device.ChangeOrder(int.MaxValue);
      }

      // Looked up once per checked device; if no group has the id, null is passed to
      // ChangeDeviceGroup.
      var deviceGroup = _deviceGroupRepository.AllDeviceGroups.FirstOrDefault(x => x.Id == request.DeviceGroupId);
      device.ChangeDeviceGroup(deviceGroup);
    }
    else
    {
      // An unchecked device is loaded only because it is in the target group, so this branch
      // always runs and it lands last among ungrouped devices.
      if (device.DeviceGroup != null)
      {
        device.ChangeOrder(int.MaxValue);
      }

      device.ChangeDeviceGroup(null);
    }

    await _deviceRepository.UpdateAsync(device, device.RowVersion, cancellationToken);
  }
}
