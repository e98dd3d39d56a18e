/*
 * Answers a device-group query by loading every group and every device (with its DeviceGroup)
 * untracked, mapping them to Group and DeviceConfig models and building a Tree from both. It finds
 * the requested group in that tree and returns all of the tree's devices, not just the group's.
 * Devices that belong to the group are flagged as checked. An unknown group gives a not-found
 * result, and other exceptions are logged and returned as failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using Ixdalin.VALVOZA.Models.Devices;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Queries
{
    internal sealed class GetDevicesByDeviceGroupQueryHandler : IRequestHandler<GetDevicesByDeviceGroupQuery, ResultModel<List<DeviceConfig>>>
    {
        private readonly ILogger<GetDevicesByDeviceGroupQueryHandler> _logger;
        private readonly IDeviceRepository _deviceRepository;
        private readonly IDeviceGroupRepository _deviceGroupRepository;
        private readonly IMapper _mapper;

        #region Constructors

        public GetDevicesByDeviceGroupQueryHandler(ILogger<GetDevicesByDeviceGroupQueryHandler> logger,
                                                   IDeviceRepository deviceRepository,
                                                   IDeviceGroupRepository deviceGroupRepository,
                                                   IMapper mapper)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
            _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        #endregion

        #region IRequestHandler

        public async Task<ResultModel<List<DeviceConfig>>> Handle(GetDevicesByDeviceGroupQuery request, CancellationToken cancellationToken)
        {
            // This check sits outside the try, so a null request throws to the caller instead of
            // becoming a failure result.
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            _logger.LogInformation("Called Handle for {Handler}.", nameof(GetDevicesByDeviceGroupQueryHandler));

            try
            {
                // The entities are only read and mapped, so change tracking is turned off.
                var domainGroups = await _deviceGroupRepository.AllDeviceGroups
                                                               .AsNoTracking()
                                                               .ToListAsync(cancellationToken);
                var groups = _mapper.Map<List<Group>>(domainGroups);

                var domainDevices = await _deviceRepository.AllDevices
                                                           .Include(x => x.DeviceGroup)
                                                           .AsNoTracking()
                                                           .ToListAsync(cancellationToken);
                var availableDevices = _mapper.Map<List<DeviceConfig>>(domainDevices);

                var tree = new Tree(groups, availableDevices);

                // The tree returning null is the only not-found case, and it is reported with
                // FailureModelResultNotFound rather than as a general failure.
                var group = tree.GetGroup(request.DeviceGroupId);
                if (group == null)
                {
                    _logger.LogInformation("{Handler} - Device Group {DeviceGroupId} not found", nameof(GetDevicesByDeviceGroupQueryHandler), request.DeviceGroupId);
                    return ResultModel<List<DeviceConfig>>.FailureModelResultNotFound(new DeviceGroupNotFoundException());
                }

                var allDevices = tree.GetAllDevices();

                // Membership is matched by MapDeviceID, not by object reference. For example, if
                // the group holds devices 5 and 9, every entry in allDevices whose MapDeviceID is
                // 5 or 9 is flagged, including duplicates with those IDs.
                var deviceIdsToCheck = group.Devices.Select(d => d.MapDeviceID).ToList();

                // Contains on a List is a linear scan, so the flagging step costs about (all
                // devices) × (group devices) comparisons.
                var toSetAsChecked = allDevices.FindAll(d => deviceIdsToCheck.Contains(d.MapDeviceID));
                foreach(var toCheck in toSetAsChecked)
                {
                    toCheck.IsChecked = true;
                }

                // OrderByDescending on a bool places true before false, so checked devices come
                // first and each block is sorted by Name.
                return ResultModel<List<DeviceConfig>>.SuccessModelResult(allDevices.OrderByDescending(d => d.IsChecked).ThenBy(d => d.Name).ToList());
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(GetDevicesByDeviceGroupQueryHandler));
                return ResultModel<List<DeviceConfig>>.FailureModelResult(ex, false);
            }
        }

        #endregion
    }
}
