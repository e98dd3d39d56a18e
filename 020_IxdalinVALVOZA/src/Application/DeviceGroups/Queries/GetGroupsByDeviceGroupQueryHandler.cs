/*
 * Answers a query for the groups around one device group. It builds a Tree from all groups (with
 * their parent groups) and all devices, each loaded untracked and mapped to models. It finds the
 * requested group among the tree's groups and flags the groups in its Groups collection as
 * checked. It then removes the group and its chain of ancestors from the list and returns the
 * remaining groups, checked ones first, then by Name. A missing group yields not-found, and
 * exceptions become logged failure results.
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
    /// <summary>
    /// A handler to get the <see cref="Groups"/> of a <see cref="DeviceGroup"/>.
    /// </summary>
    internal sealed class GetGroupsByDeviceGroupQueryHandler : IRequestHandler<GetGroupsByDeviceGroupQuery, ResultModel<List<Group>>>
    {
        private readonly ILogger<GetGroupsByDeviceGroupQueryHandler> _logger;
        private readonly IDeviceRepository _deviceRepository;
        private readonly IDeviceGroupRepository _deviceGroupRepository;
        private readonly IMapper _mapper;

        #region Constructors

        public GetGroupsByDeviceGroupQueryHandler(ILogger<GetGroupsByDeviceGroupQueryHandler> logger,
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

        public async Task<ResultModel<List<Group>>> Handle(GetGroupsByDeviceGroupQuery request, CancellationToken cancellationToken)
        {
            // Outside the try, so a null request throws instead of returning a failure result.
            if (request == null) { throw new ArgumentNullException(nameof(request)); }

            _logger.LogInformation("Called Handle for {Handler}.", nameof(GetGroupsByDeviceGroupQueryHandler));

            try
            {
                // Each group is loaded with its ParentDeviceGroup, which the devices query does
                // not include.
                var domainGroups = await _deviceGroupRepository.AllDeviceGroups
                                                               .Include(x => x.ParentDeviceGroup)
                                                               .AsNoTracking()
                                                               .ToListAsync(cancellationToken);
                var groups = _mapper.Map<List<Group>>(domainGroups);

                var domainDevices = await _deviceRepository.AllDevices
                                                           .Include(x => x.DeviceGroup)
                                                           .AsNoTracking()
                                                           .ToListAsync(cancellationToken);
                var availableDevices = _mapper.Map<List<DeviceConfig>>(domainDevices);

                var tree = new Tree(groups, availableDevices);

                var allGroups = tree.GetAllGroups();

                // Find returns the first group with that ID, or null if there is none.
                var matchingGroup = allGroups.Find(g => g.DeviceGroupID == request.DeviceGroupId);
                if (matchingGroup == null)
                {
                    _logger.LogInformation("{Handler} - Group {DeviceGroupId} not found", nameof(GetGroupsByDeviceGroupQueryHandler), request.DeviceGroupId);
                    return ResultModel<List<Group>>.FailureModelResultNotFound(new DeviceGroupNotFoundException());
                }

                var groupsToSetAsChecked = matchingGroup.Groups;
                foreach(var group in groupsToSetAsChecked)
                {
                    group.IsChecked = true;
                }

                // Walks up the parent chain, removing the group and then each ancestor. For
                // example, with Root → A → B and B requested, B is removed, then A, then Root.
                // Root's parent lookup finds nothing, and the loop ends.
                var removeGroup = matchingGroup;
                while (removeGroup != null)
                {
                    allGroups.Remove(removeGroup);
                    // The lambda reads removeGroup before the assignment replaces it, so it looks
                    // for the just-removed group's parent. Each pass removes one item from the
                    // list, so even a cycle of parent IDs ends once the list runs out of matches.
                    removeGroup = allGroups.Find(g => g.DeviceGroupID == removeGroup.ParentDeviceGroupID);
                }  

                // True sorts before false under OrderByDescending, so checked groups lead and each
                // block is ordered by Name.
                return ResultModel<List<Group>>.SuccessModelResult(allGroups.OrderByDescending(g => g.IsChecked).ThenBy(d => d.Name).ToList());
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(GetGroupsByDeviceGroupQueryHandler));
                return ResultModel<List<Group>>.FailureModelResult(ex, false);
            }
        }

        #endregion
    }
}
