using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Models.Devices;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Application.Devices.Queries;

/// <summary>
/// The whole device hierarchy: root groups with their subgroups and devices, then the devices of
/// no group.
/// </summary>
[EmptyMediatorRequest]
internal sealed record GetTreeQuery : IRequest<ResultModel<Tree>>;

internal sealed class GetTreeQueryHandler : IRequestHandler<GetTreeQuery, ResultModel<Tree>>
{
    private readonly ILogger<GetTreeQueryHandler> _logger;
    private readonly IDeviceRepository _deviceRepository;
    private readonly IDeviceGroupRepository _deviceGroupRepository;
    private readonly IMapper _mapper;

    public GetTreeQueryHandler(ILogger<GetTreeQueryHandler> logger,
                               IDeviceRepository deviceRepository,
                               IDeviceGroupRepository deviceGroupRepository,
                               IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceRepository = deviceRepository ?? throw new ArgumentNullException(nameof(deviceRepository));
        _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public async Task<ResultModel<Tree>> Handle(GetTreeQuery request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        _logger.LogInformation("Called Handle for {Handler}.", nameof(GetTreeQueryHandler));

        try
        {
            var domainGroups = await _deviceGroupRepository.AllDeviceGroups
                                                           .Include(x => x.ParentDeviceGroup)
                                                           .AsNoTracking()
                                                           .ToListAsync(cancellationToken);
            var domainDevices = await _deviceRepository.AllDevices
                                                       .Include(x => x.DeviceGroup)
                                                       .AsNoTracking()
                                                       .ToListAsync(cancellationToken);

            var tree = new Tree(_mapper.Map<List<Group>>(domainGroups), _mapper.Map<List<DeviceConfig>>(domainDevices));

            return ResultModel<Tree>.SuccessModelResult(tree);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(GetTreeQueryHandler));
            return ResultModel<Tree>.FailureModelResult(ex);
        }
    }
}
