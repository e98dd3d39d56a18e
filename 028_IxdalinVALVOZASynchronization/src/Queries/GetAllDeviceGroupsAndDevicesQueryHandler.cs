/*
 * Builds, for each device group, the list of devices assigned to that group or to any group below
 * it in the parent hierarchy. Groups and devices are each loaded once without change tracking and
 * then matched in memory by walking parent links recursively. Failures are logged and rethrown.
 */
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Queries;

internal sealed class GetAllDeviceGroupsAndDevicesQueryHandler :
    IRequestHandler<GetAllDeviceGroupsAndDevicesQuery, IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>>> {

    #region Private Read-Only Fields

    private readonly ILogger<GetAllDeviceGroupsAndDevicesQueryHandler> _logger;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IDeviceGroupRepository _deviceGroupRepository;

    #endregion

    #region Constructors

    public GetAllDeviceGroupsAndDevicesQueryHandler(ILogger<GetAllDeviceGroupsAndDevicesQueryHandler> logger, IDeviceRepository deviceRepository,
        IDeviceGroupRepository deviceGroupRepository) {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
        _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
    }

    #endregion

    #region IRequestHandler<GetAllDeviceGroupsAndDevicesQuery, IReadOnlyDictionary<DeviceGroup,IReadOnlyList<Device>>> Members

    public async Task<IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>>> Handle(GetAllDeviceGroupsAndDevicesQuery request, CancellationToken cancellationToken) {

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetAllDeviceGroupsAndDevicesQueryHandler));

        ArgumentNullException.ThrowIfNull(request);

        try {
            // ParentDeviceGroup is included because the descendant walk below reads it from these
            // in-memory objects rather than querying again.
            List<DeviceGroup> allDeviceGroups = await _deviceGroupRepository.AllDeviceGroups.AsNoTracking().Include(x => x.ParentDeviceGroup).ToListAsync(cancellationToken);

            // DeviceGroup is included because the filter below matches on DeviceGroup.Id, and
            // devices whose group is null are left out of every list.
            List<Device> allOfTheseDevices = await _deviceRepository.AllDevices.AsNoTracking().Include(x => x.DeviceGroup).ToListAsync(cancellationToken);

            Dictionary<DeviceGroup, IReadOnlyList<Device>> result = new ();

            foreach(DeviceGroup deviceGroup in allDeviceGroups) {

                // For groups A, B (parent A) and C (parent B), this yields B and C for A, so a
                // device in C is listed under A, B and C.
                List<Guid> childrens = GetDeviceGroupsChildrens(allDeviceGroups, deviceGroup.Id);

                List<Device> devicesList = allOfTheseDevices.Where(x => x.DeviceGroup is not null && (x.DeviceGroup.Id == deviceGroup.Id || childrens.Contains(x.DeviceGroup.Id))).ToList();

                result.Add(deviceGroup, devicesList);
            }

            return result;
        }
        catch(Exception ex) {

            // The exception is logged and then rethrown, so the caller still sees it with its
            // original stack trace.
            _logger.LogError(ex, "{Handler} failed.", nameof(GetAllDeviceGroupsAndDevicesQueryHandler));

            throw;
        }
    }

    #endregion

    #region Private Static Methods

    /// <summary>
    /// Returns the ids of the groups at any depth below idDeviceGroup, without idDeviceGroup
    /// itself. Each level rescans the whole list, and the recursion ends only if the parent links
    /// form no cycle.
    /// </summary>
    private static List<Guid> GetDeviceGroupsChildrens(List<DeviceGroup> deviceGroups, Guid idDeviceGroup) {

        var deviceGroupsFiltered = deviceGroups.Where(x => x.ParentDeviceGroup is not null && x.ParentDeviceGroup.Id == idDeviceGroup);

        // Direct children come first, then each child's descendants, and Union drops any id that
        // is seen twice.
        return deviceGroupsFiltered.Select(x => x.Id).Union(deviceGroupsFiltered.SelectMany(y => GetDeviceGroupsChildrens(deviceGroups, y.Id))).ToList();
    }

    #endregion
}
