/*
 * Answers a device list request with one page of devices and the total count of matching devices.
 * Handle decodes the request cursor and starts an untracked query that loads each device's group
 * and synchronization status. The static helpers then filter that query in turn, and the Where
 * clauses they add combine with AND. The query is then ordered, counted, paged with the cursor,
 * loaded and mapped. Any exception inside that pipeline is logged and returned as a failure result
 * instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using AutoMapper;

using Ixdalin.VALVOZA.Common.Extensions;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Common.Services;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Devices;

using MediatR;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Devices.Queries;

internal sealed class GetDevicesQueryHandler : IRequestHandler<GetDevicesQuery, ResultModel<DeviceListModel>>
{
    private readonly ILogger<GetDevicesQueryHandler> _logger;
    private readonly IDeviceRepository _deviceRepository;
    private readonly ICursorService _cursor;
    private readonly IMapper _mapper;

    /// <summary>
    /// Each dependency is required, so a null one throws here rather than failing later inside
    /// Handle.
    /// </summary>
    public GetDevicesQueryHandler(ILogger<GetDevicesQueryHandler> logger, IMapper mapper, IDeviceRepository deviceRepository, ICursorService cursorService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
        _cursor = cursorService ?? throw new ArgumentNullException(nameof(cursorService));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public async Task<ResultModel<DeviceListModel>> Handle(GetDevicesQuery request, CancellationToken cancellationToken)
    {
        // Checked outside the try block, so a null request throws instead of becoming a failure
        // result.
        if (request is null)
            throw new ArgumentNullException(nameof(request));

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetDevicesQueryHandler));

        try
        {
            var cursor = _cursor.Decode(request.NextCursor);
            // With no sort order given, the query is ordered by DeviceOrderColumn.None in
            // ascending direction.
            var orderBy = request.SortOrder?.OrderColumn ?? DeviceOrderColumn.None;
            var sortingDirections = request.SortOrder?.SortingDirection ?? SortingDirections.Ascending;

            IQueryable<Device> query = _deviceRepository.AllDevices.AsNoTracking().Include(x => x.DeviceGroup).Include(x => x.SynchronizationStatus);

            query = AppleDeviceGroupFilter(query, request.DeviceGroupFilter);
            query = ApplySynchronizationFilter(query, request.SynchronizationStateFilter);
            query = AppleSearchStringFilter(query, request.Search);
            query = ApplyCreationTimeFilter(query, request.DeviceCreationTimeFilter);
            query = ApplySecureFilter(query, request.SecureFilter);
            query = query.OrderByCriteria(orderBy, sortingDirections);

            // Counted before paging, so TotalNumberOfRecords covers every filtered device and not
            // just the returned page.
            var totalNumberOfRecords = await query.CountAsync(cancellationToken);

            query = query.Paging(cursor);

            var devices = await query.ToListAsync(cancellationToken);

            // A next cursor is issued only when the page came back full. With PageSize 20, a page
            // of 20 rows gives a cursor for Page + 1, while 7 rows give null. When the match count
            // is an exact multiple of the page size, the last full page still yields a cursor, and
            // the following request returns no devices.
            var result = new DeviceListModel
            {
                Devices = _mapper.Map<List<DeviceConfig>>(devices),
                NextCursor = devices.Count == cursor.PageSize ? _cursor.Encode(cursor.Page + 1) : null,
                TotalNumberOfRecords = totalNumberOfRecords
            };

            return ResultModel<DeviceListModel>.SuccessModelResult(result);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed.", nameof(GetDevicesQueryHandler));
            return ResultModel<DeviceListModel>.FailureModelResult(e);
        }
    }

    private static IQueryable<Device> ApplyCreationTimeFilter(IQueryable<Device> query, DeviceCreationTimeFilter filter)
    {
        // A null filter adds no condition; setting both bounds keeps devices created from From
        // through Until inclusive.
        if (filter is null)
        {
            return query;
        }

        // apply from filter
        if (filter.From != null)
        {
            var from = filter.From.Value;

            query = query.Where(x => x.CreationDate >= from);
        }

        // apply until filter
        if (filter.Until != null)
        {
            var until = filter.Until.Value;

            query = query.Where(x => x.CreationDate <= until);
        }

        return query;
    }

    /// <summary>
    /// Keeps a device if its name, description, IPv4 address, username, product id or group name
    /// contains the text. Description and group are null-checked first, so a null value only skips
    /// that field. Blank or whitespace text adds no condition.
    /// </summary>
    private static IQueryable<Device> AppleSearchStringFilter(IQueryable<Device> query, string filter)
    {
        if (string.IsNullOrWhiteSpace(filter))
        {
            return query;
        }

        query = query.Where(q =>
            q.Name.Contains(filter) ||
            (q.Description != null && q.Description.Contains(filter)) ||
            q.NetworkAddress.IPV4.Contains(filter) ||
            q.Username.Contains(filter) ||
            q.ProductId.ProductId.Contains(filter) ||
            (q.DeviceGroup != null && q.DeviceGroup.Name.Contains(filter)));

        return query;
    }

    private static IQueryable<Device> ApplySynchronizationFilter(IQueryable<Device> query, SynchronizationStateFilter synchronizationStateFilter)
    {
        if (synchronizationStateFilter is null)
        {
            return query;
        }

        // Each set flag adds its status, and a device matches if it has any of them. For example,
        // with InProgress and Error set, devices in either state are kept.
        var filter = new List<DeviceSynchronizationStatus>(3);
        if (synchronizationStateFilter.InProgress)
            filter.Add(DeviceSynchronizationStatus.InProgress);

        if (synchronizationStateFilter.Error)
            filter.Add(DeviceSynchronizationStatus.Error);

        if (synchronizationStateFilter.Success)
            filter.Add(DeviceSynchronizationStatus.Success);

        if (synchronizationStateFilter.Pending)
            filter.Add(DeviceSynchronizationStatus.Pending);

        // With all flags false the list stays empty and no condition is added, so devices of every
        // status are returned rather than none.
        if (filter.Count > 0)
        {
            return query.Where(q => filter.Contains(q.SynchronizationStatus));
        }

        return query;
    }

    private static IQueryable<Device> AppleDeviceGroupFilter(IQueryable<Device> query, DeviceGroupFilter deviceGroupFilter)
    {
        if (deviceGroupFilter is null)
        {
            return query;
        }

        // Given any criterion, devices without a group are excluded. Name is compared exactly, not
        // by substring as in the search filter.
        if (deviceGroupFilter.Id.HasValue)
        {
            query = query.Where(q => q.DeviceGroup != null && q.DeviceGroup.Id == deviceGroupFilter.Id.Value);
        }

        if (!string.IsNullOrEmpty(deviceGroupFilter.Name))
        {
            query = query.Where(q => q.DeviceGroup != null && q.DeviceGroup.Name == deviceGroupFilter.Name);
        }

        return query;
    }

    private static IQueryable<Device> ApplySecureFilter(IQueryable<Device> query, bool? secureFilter)
    {
        // A null flag adds no condition; true or false keeps only devices whose Secure value
        // equals it.
        if (!secureFilter.HasValue)
        {
            return query;
        }

        if (secureFilter.HasValue)
        {
            query = query.Where(q => q.Secure == secureFilter);
        }

        return query;
    }
}
