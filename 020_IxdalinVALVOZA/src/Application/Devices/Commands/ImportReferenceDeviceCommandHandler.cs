/*
 * Imports a reference device's configuration into the local model. It replaces all access and
 * smart-key profiles with those read from the device and replaces the multi-user ranges. It then
 * creates a person, with a device assignment, for each device user whose id falls inside those
 * ranges. Handle runs these steps in a fixed order, because person creation looks up profiles in
 * the two in-memory lists that the profile steps fill, and those profiles are not yet saved. A
 * single save then commits the unit of work, and the audit event is sent only after a successful
 * save.
 */
using AutoMapper;
using Ixdalin.VALVOZA.AMS.Integration.Events;
using Ixdalin.VALVOZA.Common.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Devices.Commands;

internal sealed class ImportReferenceDeviceCommandHandler(
        ILogger<ImportReferenceDeviceCommandHandler> logger,
        IDeviceService deviceService,
        ISynchronizationConfigurationService synchronizationConfigurationService,
        IAccessProfileRepository accessProfileRepository,
        ISmartKeyProfileRepository smartKeyProfileRepository,
        IDeviceProvider deviceProvider,
        IMapper mapper,
        IAuditTrailService auditTrailService,
        IPersonService personService,
        IDeviceAssignmentService deviceAssignmentService,
        IMultiUserRangesService multiUserRangesService)
    : IRequestHandler<ImportReferenceDeviceCommand, ResultModel>
{
    /// <summary>
    /// Every dependency is null-checked when the handler is built, so a missing one throws
    /// ArgumentNullException at construction instead of during Handle.
    /// </summary>
    private readonly ILogger<ImportReferenceDeviceCommandHandler> _logger = logger ?? throw new ArgumentNullException(nameof(logger));

    private readonly ISynchronizationConfigurationService _synchronizationConfigurationService =
        synchronizationConfigurationService ?? throw new ArgumentNullException(nameof(synchronizationConfigurationService));

    private readonly IAccessProfileRepository _accessProfileRepository =
        accessProfileRepository ?? throw new ArgumentNullException(nameof(accessProfileRepository));

    private readonly ISmartKeyProfileRepository _smartKeyProfileRepository =
        smartKeyProfileRepository ?? throw new ArgumentNullException(nameof(smartKeyProfileRepository));

    private readonly IDeviceProvider _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
    private readonly IMapper _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    private readonly IAuditTrailService _auditTrailService = auditTrailService ?? throw new ArgumentNullException(nameof(auditTrailService));
    private readonly IPersonService _personService = personService ?? throw new ArgumentNullException(nameof(personService));
    private readonly IDeviceService _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));

    private readonly IDeviceAssignmentService _deviceAssignmentService =
        deviceAssignmentService ?? throw new ArgumentNullException(nameof(deviceAssignmentService));

    private readonly IMultiUserRangesService _multiUserRangesService =
        multiUserRangesService ?? throw new ArgumentNullException(nameof(multiUserRangesService));

    /// <summary>
    /// These lists hold the profiles mapped during the current Handle call; each update step clears
    /// its list first, so lookups only see this import's profiles.
    /// </summary>
    private readonly List<SmartKeyProfile> _importedSmartKeyProfiles = [];
    private readonly List<AccessProfile> _importedAccessProfiles = [];

    public async Task<ResultModel> Handle(ImportReferenceDeviceCommand request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        _logger.LogInformation("Called Handle for {Handler}.", nameof(ImportReferenceDeviceCommandHandler));

        try
        {
            // Only the configuration is used here, for the device response timeout; the second
            // tuple element is discarded.
            var (config, _) = await _synchronizationConfigurationService.GetAsync(cancellationToken);

            var device = await _deviceService.GetDeviceAsync(request.DeviceId, cancellationToken);
            if (device == null)
            {
                return ResultModel.FailureResultNotFound(new DeviceNotFoundException());
            }

            var multiDeviceUserRanges = await _deviceProvider.GetAllMultiDeviceUserRangesAsync(device, cancellationToken);
            // The pattern fails when the result is null, when its UserIds is null or when it holds
            // no entries, so such a device is rejected before any profile is deleted.
            if (multiDeviceUserRanges is not { UserIds.Count: > 0 })
            {
                return ResultModel.FailureResult(new DeviceImportRejectedNotMultiUserRangesConfiguredException());
            }

            // Profiles must be imported before persons are created, because person creation
            // resolves profile names against the lists filled here.
            await UpdateAccessProfilesAsync(device, cancellationToken);
            await UpdateSmartKeyProfilesAsync(device, cancellationToken);

            await UpdateUserRangesAsync(multiDeviceUserRanges, cancellationToken);

            var users = await _deviceProvider.GetAllDeviceUsersFromUserModelListAsync(
                device,
                TimeSpan.FromSeconds(config.DeviceMaxResponseTime),
                cancellationToken
            );

            await AddPersonsAndDeviceAssignmentsAsync(device, users, multiDeviceUserRanges, cancellationToken);

            // This is the only save in the handler and it goes through the smart-key repository's
            // unit of work; on failure the error is returned and no audit event is sent.
            var response = await _smartKeyProfileRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);
            if (!response.Successful)
            {
                return response.Error.ToFailureResult();
            }

            await SendAuditTrailEventAsync(device, cancellationToken);
            return ResultModel.SuccessResult();
        }
        catch (Exception e)
        {
            // Any exception from the steps above ends here and becomes a failure result, including
            // a smart-key name with no matching profile or an invalid user range.
            _logger.LogError(e, "{Handler} failed.", nameof(ImportReferenceDeviceCommandHandler));

            return ResultModel.FailureResult(e);
        }
    }

    private async Task UpdateUserRangesAsync(MapMultiDeviceUserRange multiDeviceUserRanges, CancellationToken cancellationToken)
    {
        // The current ranges are read only for their etag, which UpdateAsync receives together
        // with the replacement list.
        var (_, etag) = await _multiUserRangesService.GetAsync(cancellationToken);

        // Each device range entry is mapped one to one, so the new list holds exactly the device's
        // entries.
        var multiUserRange = multiDeviceUserRanges.UserIds.Select(userId => _mapper.Map<MultiUserRange>(userId)).ToList();

        await _multiUserRangesService.UpdateAsync(multiUserRange, etag, cancellationToken);
    }

    private async Task UpdateSmartKeyProfilesAsync(Device device, CancellationToken cancellationToken)
    {
        var smartKeyProfiles = await _deviceProvider.GetAllSmartKeyProfilesAsync(device, cancellationToken);

        // All existing smart-key profiles are deleted and replaced by the device's set; nothing is
        // merged.
        _smartKeyProfileRepository.DeleteAllProfiles();
        _importedSmartKeyProfiles.Clear();

        foreach (var smartKeyProfile in smartKeyProfiles.List)
        {
            var mappedSmartKeyProfile = _mapper.Map<SmartKeyProfile>(smartKeyProfile);
            _importedSmartKeyProfiles.Add(mappedSmartKeyProfile);
            _smartKeyProfileRepository.Add(mappedSmartKeyProfile);
        }
    }

    private async Task UpdateAccessProfilesAsync(Device device, CancellationToken cancellationToken)
    {
        var accessProfiles = await _deviceProvider.GetAllAccessProfilesAsync(device, cancellationToken);

        // Access profiles follow the same replace-all rule: every stored access profile is
        // deleted, then each device profile is mapped, kept for lookup and added.
        _accessProfileRepository.DeleteAllProfiles();
        _importedAccessProfiles.Clear();

        foreach (var accessProfile in accessProfiles.List)
        {
            var mappedAccessProfile = _mapper.Map<AccessProfile>(accessProfile);
            _importedAccessProfiles.Add(mappedAccessProfile);
            _accessProfileRepository.Add(mappedAccessProfile);
        }
    }

    private async Task AddPersonsAndDeviceAssignmentsAsync(Device device, MapUserModelList users, MapMultiDeviceUserRange userRanges,
                                                           CancellationToken cancellationToken)
    {
        // A response without a user dictionary creates no persons, but the profile and range
        // changes are still saved by Handle.
        if (users.Users == null)
        {
            return;
        }

        // A user is kept only if its Id equals one of the range ids formatted with at least three
        // digits, so 7 becomes "007" and 1234 stays "1234"; the id list is rebuilt for each user
        // checked.
        foreach (var user in users.Users.Values.Where(x => GetMultiDeviceUserIds(userRanges).Select(c => c.ToString("000")).Contains(x.Id)))
        {
            var personSmartKey = await GetPersonSmartKeyAsync(user, cancellationToken);

            var accessProfile = await GetAccessProfileAsync(user, cancellationToken);

            // An empty or null ActiveUntil gives no end date, while ActiveFrom is always
            // converted.
            var personAccess = new PersonAccess(
                    Convert.ToDateTime(user.ActiveFrom),
                    string.IsNullOrEmpty(user.ActiveUntil) ? null : Convert.ToDateTime(user.ActiveUntil),
                    user.Active,
                    user.PasscodeChngRqd,
                    user.UseExtendedDelay,
                    user.Id,
                    _mapper.Map<PersonAccessType>(user.UserType),
                    accessProfile
            );

            var personName = new PersonName(user.FirstName, user.LastName);
            var language = _mapper.Map<PersonLanguage>(user.Language);

            var person = await _personService.CreateAsync(
                    personName,
                    user.Passcode,
                    true,
                    true,
                    null,
                    null,
                    personSmartKey,
                    personAccess,
                    language,
                    false,
                    cancellationToken);

            // Each created person is assigned to the reference device it was read from.
            await _deviceAssignmentService.CreateDeviceAssignmentAsync(person, device, false, cancellationToken);
        }
    }

    private async Task<AccessProfile?> GetAccessProfileAsync(MapUserModelListModel user, CancellationToken cancellationToken)
    {
        // A user without an access model name, or whose name matches no imported profile, gets a
        // null access profile rather than an error.
        if (user == null || string.IsNullOrEmpty(user.AccessModel))
        {
            return null;
        }

        // The database cannot see the unsaved imported profiles, so they are searched in memory.
        return await Task.FromResult(_importedAccessProfiles.FirstOrDefault(x => x.Name == user.AccessModel));
    }

    private async Task<PersonSmartKey?> GetPersonSmartKeyAsync(MapUserModelListModel user, CancellationToken cancellationToken)
    {
        if (user == null || string.IsNullOrEmpty(user.SmartkeyModelName))
        {
            return null;
        }

        // First throws when no smart-key profile has this name, which fails the whole import.
        var smartKeyProfile = await Task.FromResult(_importedSmartKeyProfiles.First(x => x.Name == user.SmartkeyModelName));

        // The smart-key type is mapped from the user's access type and paired with the user's
        // token.
        return new PersonSmartKey(smartKeyProfile, _mapper.Map<PersonSmartKeyType>(user.SmartkeyAccessType), user.SmartkeyToken);
    }

    /// <summary>
    /// Expands the range entries into a distinct list of single user ids. An entry without an upper
    /// bound adds only its key; otherwise the entry adds every id from key to value inclusive. For
    /// example, key 5 with value 8 gives userTo 3 and Range(5, 4), which yields 5, 6, 7 and 8.
    /// </summary>
    private static List<int> GetMultiDeviceUserIds(MapMultiDeviceUserRange userRanges)
    {
        return userRanges.UserIds.SelectMany(user =>
        {
            if (user.Value == null)
            {
                return [(int)user.Key];
            }

            var userFrom = unchecked((int)user.Key);
            // userTo holds the span, not the end. A value one below the key yields an empty range,
            // and a lower value gives a negative count that makes Enumerable.Range throw.
            var userTo = unchecked((int)user.Value.Value - userFrom);

            return Enumerable.Range(userFrom, userTo + 1);
        }).Distinct().ToList();
    }

    private Task SendAuditTrailEventAsync(Device device, CancellationToken cancellationToken)
    {
        // The event carries the fixed import code and the device name; its other parts are left
        // null.
        var eventSpecificationBuilder = new EventSpecificationBuilder(
            "CONFIGURATION.EV.IMPORTREFDEVICE",
            null,
            null
        ).WithDevice(device.Name, null, null);

        return _auditTrailService.PublishAsync(eventSpecificationBuilder, cancellationToken);
    }
}
