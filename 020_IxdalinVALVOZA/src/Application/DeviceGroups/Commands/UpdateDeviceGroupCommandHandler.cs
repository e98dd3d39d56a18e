/*
 * Updates an existing device group's name and order from a command, then returns the reloaded
 * group mapped to the Group model. The group is looked up by id, the new name is checked against
 * every other group, and the entity is saved together with the client's concurrency token. Each
 * outcome comes back as a ResultModel: not found, duplicate name, failed save, caught exception,
 * or success.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Devices;
using Microsoft.EntityFrameworkCore;

namespace Ixdalin.VALVOZA.Application.DeviceGroups.Commands;

/// <summary>
///     MediatR command handler for updating existing <see cref="DeviceGroup"/> object.
/// </summary>
internal sealed class UpdateDeviceGroupCommandHandler : IRequestHandler<UpdateDeviceGroupCommand, ResultModel<Group>>
{
    private readonly ILogger<UpdateDeviceGroupCommandHandler> _logger;
    private readonly IMapper _mapper;
    private readonly IDeviceGroupRepository _deviceGroupRepository;

    /// <summary>
    ///     Initializes a new instance of the <see cref="UpdateDeviceGroupCommandHandler"/> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">Throw when a parameter is null.</exception>
    public UpdateDeviceGroupCommandHandler(ILogger<UpdateDeviceGroupCommandHandler> logger, IMapper mapper, IDeviceGroupRepository deviceGroupRepository)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
        _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
    }

    /// <inheritdoc />
    public async Task<ResultModel<Group>> Handle(UpdateDeviceGroupCommand request, CancellationToken cancellationToken)
    {
        // A null request throws outside the try block, so it is the only error that escapes as an
        // exception and is not turned into a result.
        ArgumentNullException.ThrowIfNull(request);

        try
        {
            _logger.LogInformation("Called Handle for {Handler}.", nameof(UpdateDeviceGroupCommandHandler));
            // The group is loaded first, so a missing id yields a not-found result before any name
            // check runs.
            DeviceGroup? existingGroup = await _deviceGroupRepository.GetAsync(request.Id, cancellationToken);

            // validity check
            if (existingGroup is null)
            {
                _logger.LogInformation("Group {DeviceGroupId} not found", request.Id);

                return ResultModel<Group>.FailureModelResultNotFound(new DeviceGroupNotFoundException());
            }

            // The name must not be used by any other device group.
            if (await _deviceGroupRepository.AllDeviceGroups.FirstOrDefaultAsync(x => x.Name == request.Name && x.Id != request.Id, cancellationToken) is not null)
            {
                _logger.LogInformation("{Handler} - A device group named {Name} already exists.", nameof(UpdateDeviceGroupCommandHandler), request.Name);
                // The name check excludes the group's own id, so saving a group under its current
                // name does not count as a clash.
                return ResultModel<Group>.FailureModelResult(new DeviceGroupWithSameNameAlreadyExistsException(request.Name), false);
            }

            // The name and order come from the request. The parent is passed back from the stored
            // entity.
            existingGroup.Update(request.Name, request.Order, existingGroup.ParentDeviceGroup);

            // The client's concurrency token is passed with the entity, and the save is tied to
            // the database state the client last read.
            _deviceGroupRepository.Update(existingGroup, request.ConcurrencyToken);
            DomainResponse domainResponse = await _deviceGroupRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

            // Save failures reported through DomainResponse, not as exceptions, are converted here
            // into a failure result.
            if (!domainResponse.Successful)
            {
                return domainResponse.Error.ToFailureModelResult<Group>(false);
            }

            // The group is read again after saving, so the mapped result reflects the persisted
            // state and not the in-memory entity.
            return ResultModel<Group>.SuccessModelResult(_mapper.Map<Group>(await _deviceGroupRepository.GetAsync(request.Id, cancellationToken)));
        }
        catch (Exception ex)
        {
            // Any exception from lookup, saving or mapping is logged and returned as a failure
            // result, not rethrown.
            _logger.LogError(ex, "{Handler} failed.", nameof(UpdateDeviceGroupCommandHandler));
            return ResultModel<Group>.FailureModelResult(ex, false);
        }
    }
}
