/*
 * Stores the order and parent of existing devices and groups from a tree sent by the caller.
 * Handle loads all devices and groups, and SaveTree walks the request recursively to update
 * positions on the loaded entities. Handle then marks the groups as updated and saves once.
 * Entries whose ids match nothing loaded are skipped, together with any children.
 */
using System.Collections.Immutable;
using AutoMapper;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using MediatR;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Devices;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Devices.Commands;

internal sealed class SaveTreeCommandHandler(
        ILogger<SaveTreeCommandHandler> logger,
        IDeviceRepository deviceRepository,
        IDeviceGroupRepository deviceGroupRepository) : IRequestHandler<SaveTreeCommand, ResultModel>
{
    private readonly ILogger<SaveTreeCommandHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly IDeviceRepository _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));

    private readonly IDeviceGroupRepository _deviceGroupRepository =
        deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));


    public async Task<ResultModel> Handle(SaveTreeCommand request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        _logger.LogInformation("Called Handle for {Handler}.", nameof(SaveTreeCommandHandler));

        try
        {
            // Everything is loaded up front so SaveTree can look up ids in memory while walking
            // the tree.
            var devices = await _deviceRepository.AllDevices.ToListAsync(cancellationToken);
            var groups = await _deviceGroupRepository.AllDeviceGroups.ToListAsync(cancellationToken);

            SaveTree(request.Devices, request.Groups, devices, groups);

            // Only the group list is handed to UpdateMany; devices are changed through the
            // entities loaded above.
            _deviceGroupRepository.UpdateMany(groups);

            var response = await _deviceGroupRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
            if (!response.Successful)
            {
                return response.Error.ToFailureResult();
            }

            return ResultModel.SuccessResult();
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed.", nameof(SaveTreeCommandHandler));

            return ResultModel<Tree>.FailureModelResult(exception);
        }
    }

    /// <summary>
    /// Numbers the siblings of one level in a single sequence, devices first and then groups,
    /// starting at order, and recurses into each matched group with that group as parent. The
    /// counter is passed by value, so numbers used in a nested call do not advance this level. With
    /// device A, group G holding device B, and group H at the top, A gets 1, G gets 2, B gets 3 and
    /// H gets 3.
    /// </summary>
    private static void SaveTree(
            List<DeviceConfig>? devices,
            List<Group>? groups,
            List<Device> existingDevices,
            List<DeviceGroup> existingGroups,
            DeviceGroup? parent = null,
            int order = 1)
    {
        foreach (var device in devices ?? [])
        {
            var existingDevice = existingDevices.Find(ed => ed.Id == device.MapDeviceID);
            if (existingDevice != null)
            {
                existingDevice.UpdatePosition(order, parent);
                // The order advances only for matched devices, so unknown ids leave no gap in the
                // numbering.
                order++;
            }
        }

        foreach (var group in groups ?? [])
        {
            var existingGroup = existingGroups.Find(eg => eg.Id == group.DeviceGroupID);
            // A group's children are visited only when the group itself was found.
            if (existingGroup != null)
            {
                existingGroup.UpdatePosition(order, parent);
                order++;

                if (group.Devices is { Count: > 0 } || group.Groups is { Count: > 0 })
                {
                    SaveTree(group.Devices, group.Groups, existingDevices, existingGroups, existingGroup, order);
                }
            }
        }
    }
}
