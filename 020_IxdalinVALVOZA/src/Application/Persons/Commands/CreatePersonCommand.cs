using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Models.Persons;
using Ixdalin.VALVOZA.Common.Models;
using AutoMapper;
using FluentValidation;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Persons.Commands;

internal sealed record CreatePersonCommand(
    /// <summary>Gets the person.</summary>
    PersonModel PersonModel) : IRequest<ResultModel<Guid>>;

/// <summary>
/// Command handler for person
/// </summary>
internal sealed class CreatePersonCommandHandler : IRequestHandler<CreatePersonCommand, ResultModel<Guid>>
{
    private readonly ILogger<CreatePersonCommandHandler> _logger;
    private readonly IDeviceService _deviceService;
    private readonly IDeviceGroupRepository _deviceGroupRepository;
    private readonly IPersonDeviceAssignmentService _personDeviceAssignmentService;
    private readonly IDeviceProvider _deviceProvider;
    private readonly IMapper _mapper;

    /// <summary>
    /// Initializes a new instance of the <see cref="CreatePersonCommandHandler"/> class.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <param name="deviceGroupRepository">The device group repository.</param>
    /// <param name="deviceService">The device service.</param>
    /// <param name="personDeviceAssignmentService">The person device assignment service.</param>
    /// <param name="deviceProvider">The device provider.</param>
    /// <param name="mapper">The mapper.</param>
    public CreatePersonCommandHandler(ILogger<CreatePersonCommandHandler> logger,
        IDeviceGroupRepository deviceGroupRepository,
        IDeviceService deviceService,
        IPersonDeviceAssignmentService personDeviceAssignmentService,
        IDeviceProvider deviceProvider,
        IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceGroupRepository = deviceGroupRepository ?? throw new ArgumentNullException(nameof(deviceGroupRepository));
        _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
        _personDeviceAssignmentService = personDeviceAssignmentService ?? throw new ArgumentNullException(nameof(personDeviceAssignmentService));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    /// <summary>
    /// Handles the PersonCommand.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">The cancellationToken.</param>
    /// <returns></returns>
    public async Task<ResultModel<Guid>> Handle(CreatePersonCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}.", nameof(CreatePersonCommandHandler));

        try
        {
            var model = request.PersonModel;
            // Only an explicit false counts as a local panel user. A null IsMultiDeviceUser is
            // treated like true, so no device logins are created.
            var isLocalPanelUser = model.IsMultiDeviceUser is not null && !model.IsMultiDeviceUser.Value;
            var personAccess = _mapper.Map<PersonAccess>(model);
            // The smart key entity exists only when a SmartKeyProfile was supplied. Otherwise null
            // is passed on to the creation call.
            var personSmartKey = model.SmartKeyProfile is not null ? _mapper.Map<PersonSmartKey>(model) : null;
            var personLanguage = _mapper.Map<PersonLanguage>(model);
            var personName = _mapper.Map<PersonName>(model);

            // Only authorizations without a DeviceAssignmentID are resolved and assigned here.
            var assignments = model.MapAuthorizations?.Where(x => !x.DeviceAssignmentID.HasValue);

            // This validation runs before any lookup or write, so an incomplete request fails
            // without creating anything. It checks every authorization, including those skipped by
            // the filter above.
            var loginID = GetLoginID(model);

            var devicesToAssign = new List<Device>();
            var groupsToAssign = new List<DeviceGroup>();

            if (assignments is not null && assignments.Any())
            {
                // All referenced devices and groups are resolved before the person is created. One
                // missing ID throws, and no person is stored.
                var (devices, groups) = await GetEntitiesForAssignmentsAsync(assignments, cancellationToken);
                devicesToAssign.AddRange(devices);
                groupsToAssign.AddRange(groups);
            }

            var personAndAssignments = await _personDeviceAssignmentService.CreatePersonAndDeviceAssignmentsAsync(
                personName,
                devicesToAssign,
                groupsToAssign,
                model.Passcode,
                model.IsMultiDeviceUser,
                false,
                null,
                model.PhoneNumber,
                personSmartKey,
                personAccess,
                personLanguage,
                cancellationToken
            );

            // Logins are created only on directly assigned devices, not on the devices inside
            // assigned groups. An empty loginID skips this step.
            if (isLocalPanelUser && devicesToAssign.Count > 0 && !string.IsNullOrEmpty(loginID))
            {
                // Devices are handled one at a time. If one fails, the person and its assignments
                // are deleted and the exception propagates to the catch below. The handler then
                // returns a failure result.
                foreach (var device in devicesToAssign)
                {
                    await AddLocalUserOnTheDeviceAsync(personAndAssignments.Item1, model.Passcode, device, loginID, cancellationToken);
                }
            }

            return ResultModel<Guid>.SuccessModelResult(personAndAssignments.Item1.Id);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(CreatePersonCommandHandler));

            return ResultModel<Guid>.FailureModelResult(ex);
        }
    }

    /// <summary>
    /// Adds the local user on the device asynchronous.
    /// </summary>
    /// <param name="person">The person.</param>
    /// <param name="personUnsecuredPasscode">The person unsecured passcode.</param>
    /// <param name="deviceWithUnsecuredPasscode">The device with unsecured passcode.</param>
    /// <param name="loginID">The login ID.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="PersonBadDeviceException">Cannot create local user on a null device.</exception>
    private async Task AddLocalUserOnTheDeviceAsync(Person person, string? personUnsecuredPasscode, Device deviceWithUnsecuredPasscode, string loginID, CancellationToken cancellationToken)
    {
        try
        {
            if (deviceWithUnsecuredPasscode is null)
            {
                throw new PersonBadDeviceException("Cannot create local user on a null device.");
            }

            // The device's current UserModelSyncID is read first so the new user is posted against
            // that sync state.
            var syncStatus = await _deviceProvider.GetSyncStatusAsync(deviceWithUnsecuredPasscode, cancellationToken);
            var mapUserModel = _mapper.Map<MapUserModelPost>(person);
            // The mapped Id is overwritten with the requested login ID, and the plain passcode
            // from the request is sent.
            mapUserModel.Id = loginID;
            mapUserModel.UserModelSyncID = syncStatus.UserModelSyncID;
            mapUserModel.Passcode = personUnsecuredPasscode;
            await _deviceProvider.CreateUserAsync(deviceWithUnsecuredPasscode, mapUserModel, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(CreatePersonCommandHandler));
            // The rollback deletes the whole person with its assignments. It then rethrows, so the
            // loop in Handle stops at the first failing device.
            await RollbackLocalUser(person, cancellationToken); // Perform cleanup actions

            throw;
        }
    }

    /// <summary>Gets the login identifier.</summary>
    /// <param name="personModel">The person model.</param>
    /// <returns></returns>
    /// <exception cref="System.InvalidOperationException">
    /// Request for person creation is missing a device authorization level.
    /// or
    /// Request for person creation is missing the login ID.
    /// </exception>
    private static string GetLoginID(PersonModel personModel)
    {
        if (personModel.MapAuthorizations?.Count > 0 && personModel.AccessProfile is null)
        {
            throw new InvalidOperationException("Request for person creation is missing a device authorization level.");
        }

        if (personModel.MapAuthorizations?.Count > 0 && String.IsNullOrEmpty(personModel.MapUserID))
        {
            throw new InvalidOperationException("Request for person creation is missing the login ID.");
        }

        return personModel.MapUserID;
    }

    /// <summary>
    /// Rolls back any uncommitted changes to the local user in case of an exception.
    /// </summary>
    /// <param name="person">The person.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    private Task RollbackLocalUser(Person person, CancellationToken cancellationToken)
    {
        // The person's RowVersion is passed along with the person for the delete.
        return _personDeviceAssignmentService.DeletePersonAndDeviceAssignmentsAsync(person, person.RowVersion, cancellationToken);
    }

    /// <summary>
    /// Gets the devices and device groups already available in database that needs to be assigned to a person.
    /// Missing instances (for devices/groups) are reported as errors.
    /// </summary>
    /// <param name="assignments">The assignments.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    private async Task<(IReadOnlyList<Device> Devices, IReadOnlyList<DeviceGroup> Groups)> GetEntitiesForAssignmentsAsync(IEnumerable<MapAuthorizationModel> assignments, CancellationToken cancellationToken)
    {
        var resultDevices = new List<Device>();
        var resultGroups = new List<DeviceGroup>();
        if (assignments is not null && assignments.Any())
        {
            foreach (var assignment in assignments)
            {
                if (assignment.IsGroupAssignment)
                {
                    var group = await _deviceGroupRepository.GetAsync(assignment.DeviceOrDeviceGroupID, cancellationToken);
                    if (group is null)
                    {
                        throw new ArgumentException($"Device Group with ID '{assignment.DeviceOrDeviceGroupID}' not found.");
                    }
                    resultGroups.Add(group);
                }
                else
                {
                    var device = await _deviceService.GetDeviceAsync(assignment.DeviceOrDeviceGroupID, cancellationToken);
                    if (device is null)
                    {
                        throw new ArgumentException($"Device with ID '{assignment.DeviceOrDeviceGroupID}' not found.");
                    }
                    resultDevices.Add(device);
                }
            }
        }

        return (resultDevices, resultGroups);
    }
}
