/*
 * Imports panel users that have no matching person into the domain as new persons linked to their
 * panel, and reports one result per imported user for each device. Handle walks each panel's user
 * list, filters it through UsersToImport, and builds each person and its device link with
 * NewPersonAndDeviceAssingnmentAsync and CreatePersonAsync. It then commits everything staged for
 * that panel with a single SaveDataAsync call. The person repository's unit of work is the shared
 * state: staged persons and links stay pending until that per-panel save.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Synchronization.Extensions;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed class SynchronizeLocalUsersCommandHandler : IRequestHandler<SynchronizeLocalUsersCommand, SynchronizationMediatorResponse>
{
    private readonly ILogger<SynchronizeLocalUsersCommandHandler> _logger;
    /// <summary>
    /// Serves two roles: removing a person whose device link failed, and supplying the unit of work
    /// whose save commits every change staged for one panel.
    /// </summary>
    private readonly IPersonRepository _personRepository;
    private readonly IPersonService _personService;
    private readonly IDeviceAssignmentService _deviceAssignmentService;
    private readonly ISmartKeyProfileRepository _smartKeyProfileRepository;
    private readonly IAccessProfileRepository _accessProfileRepository;
    private readonly IMapper _mapper;

    /// <summary>
    /// Every dependency is required; a null one throws ArgumentNullException here rather than
    /// failing later during synchronization.
    /// </summary>
    public SynchronizeLocalUsersCommandHandler(ILogger<SynchronizeLocalUsersCommandHandler> logger, IPersonRepository personRepository, IPersonService personService, IDeviceAssignmentService deviceAssignmentService,
        ISmartKeyProfileRepository smartKeyProfileRepository, IAccessProfileRepository accessProfileRepository, IMapper mapper)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _personRepository = personRepository ?? throw new ArgumentNullException(nameof(personRepository));
        _personService = personService ?? throw new ArgumentNullException(nameof(personService));
        _deviceAssignmentService = deviceAssignmentService ?? throw new ArgumentNullException(nameof(deviceAssignmentService));
        _smartKeyProfileRepository = smartKeyProfileRepository ?? throw new ArgumentNullException(nameof(smartKeyProfileRepository));
        _accessProfileRepository = accessProfileRepository ?? throw new ArgumentNullException(nameof(accessProfileRepository));
        _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
    }

    public async Task<SynchronizationMediatorResponse> Handle(SynchronizeLocalUsersCommand request, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeLocalUsersCommandHandler));

        ArgumentNullException.ThrowIfNull(request, nameof(request));

        // Only panels with at least one import attempt get an entry, so panels with no new users
        // are absent from the response rather than mapped to an empty list.
        var response = new Dictionary<Domain.AggregatesModel.DeviceAggregate.Device, List<SynchronizationResult>>();
        try
        {
            // Without the multi-user ranges there is no way to tell shared IDs from local ones, so
            // nothing is imported and an empty response is returned.
            if (request.SynchronizationData.Context.MultiUserRanges is null)
            {
                _logger.LogInformation("Multi device ranges not found. The local users cannot be synchronized.");
                return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Domain.AggregatesModel.DeviceAggregate.Device, IReadOnlyList<SynchronizationResult>>(response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
            }
            
            var multiDeviceUserRanges = request.SynchronizationData.Context.MultiUserRanges.GetMultiUserIds();

            foreach (var device in request.SynchronizationData.PanelsCurrentData)
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (device.Value.UserData.Users is not null)
                {
                    var result = new List<SynchronizationResult>();
                    // A panel whose user list is null is skipped entirely; an empty list yields no
                    // results and so no entry.
                    var usersToImport = UsersToImport(device.Value.UserData.Users, device.Key.Id, multiDeviceUserRanges, request.SynchronizationData.DeviceAssignments);
                    foreach (var user in usersToImport)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // Users are imported one after another, and a failed user adds a failed
                        // result without stopping the rest of the panel.
                        result.Add(await NewPersonAndDeviceAssingnmentAsync(device.Key, user.Value, cancellationToken));
                    }

                    if (result.Count > 0)
                    {
                        // The save runs once per panel, after all its users, so one failure here
                        // affects every user staged for that panel.
                        var saveResult = await SaveDataAsync(cancellationToken);

                        if (saveResult.Successful)
                        {
                            response.Add(device.Key, result);
                        }
                        else
                        {
                            // Each per-user result is replaced by the same save failure, keeping
                            // one entry per user; for example, three users and a failed save give
                            // three copies of that failure.
                            response.Add(device.Key, result.Select(x => saveResult).ToList());
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Any exception, including the OperationCanceledException from a cancelled token, ends
            // the loop here. The response still holds the panels completed before it.
            _logger.LogError(e, "{Handler} failed.", nameof(SynchronizeLocalUsersCommandHandler));
        }

        return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Domain.AggregatesModel.DeviceAggregate.Device, IReadOnlyList<SynchronizationResult>>(response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
    }

    /// <summary>
    /// Keeps a panel user only if its key is not a multi-user ID and no person with that login ID
    /// already has a link to this device. IDs are compared as text padded to three digits, so 7
    /// matches "007" and 1234 matches "1234".
    /// </summary>
    private static Dictionary<string, MAP5000.Integration.Models.Maps.MapUserModelListModel> UsersToImport(Dictionary<string, MAP5000.Integration.Models.Maps.MapUserModelListModel> users, Guid deviceId, IReadOnlyList<int> multideviceUserRanges, IReadOnlyDictionary<Person, IReadOnlyList<Domain.AggregatesModel.DeviceAssignmentAggregate.DeviceAssignment>> deviceAssignments)
    {
        return users.Where(user =>
            !multideviceUserRanges.Select(x => x.ToString("000")).Contains(user.Key)
            && !deviceAssignments.Any(x => x.Value.Any(deviceAssignment => deviceAssignment.Device?.Id == deviceId) && x.Key.Access?.LoginID == user.Key))
            .ToDictionary(x => x.Key, x => x.Value);
    }

    /// <summary>
    /// Stages a new person and its link to the device without saving either. The result is a
    /// success, or a DatabaseError failure carrying the exception.
    /// </summary>
    private async Task<SynchronizationResult> NewPersonAndDeviceAssingnmentAsync(Domain.AggregatesModel.DeviceAggregate.Device device, MAP5000.Integration.Models.Maps.MapUserModelListModel user, CancellationToken cancellationToken)
    {
        Person? newPerson = null;
        try
        {
            newPerson = await CreatePersonAsync(user, cancellationToken);

            // Runs only after the person exists, because the link needs the created person.
            await _deviceAssignmentService.CreateDeviceAssignmentAsync(newPerson, device, false, cancellationToken);

            _logger.LogInformation("Importing local user with login ID {LoginId} from the panel {Panel}.", user?.Id, device.Name);

            return SynchronizationResult.Success(SynchronizationAction.ImportLocalUser);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error when trying to import local user with login ID {LoginId} from the panel {Panel}.", user?.Id, device.Name);

            // A person whose link to the panel was not staged is not saved either, so the next
            // synchronization imports the user once more instead of a second person.
            if (newPerson is not null)
            {
                await _personRepository.DeleteAsync(newPerson.Id, newPerson.RowVersion, cancellationToken);
            }

            return SynchronizationResult.Failed(SynchronizationAction.ImportLocalUser, SynchronizationErrorType.DatabaseError, e);
        }
    }

    /// <summary>
    /// Builds the person from the panel user's fields. Name lookups for the smart key profile and
    /// the access profile are skipped when the name is null or empty.
    /// </summary>
    private async Task<Person> CreatePersonAsync(MAP5000.Integration.Models.Maps.MapUserModelListModel user, CancellationToken cancellationToken)
    {
        var smartKeyProfile = string.IsNullOrEmpty(user.SmartkeyModelName) ? null : await _smartKeyProfileRepository.GetByNameAsync(user.SmartkeyModelName, cancellationToken);
        // A smart key is attached only when its profile was found by name; an unknown profile name
        // silently yields a person without a smart key.
        var personSmartKey = smartKeyProfile is null ? null : new PersonSmartKey(smartKeyProfile, _mapper.Map<PersonSmartKeyType>(user.SmartkeyAccessType), user.SmartkeyToken);

        var accessProfile = string.IsNullOrEmpty(user.AccessModel) ? null : await _accessProfileRepository.GetByNameAsync(user.AccessModel, cancellationToken);
        // ActiveFrom is always converted, so text that is not a date throws FormatException, which
        // the caller turns into a failed result. An empty ActiveUntil means no end date.
        var personAccess = new PersonAccess(Convert.ToDateTime(user.ActiveFrom), string.IsNullOrEmpty(user.ActiveUntil) ? null : Convert.ToDateTime(user.ActiveUntil), user.Active, user.PasscodeChngRqd, user.UseExtendedDelay, user.Id,
            _mapper.Map<PersonAccessType>(user.UserType), accessProfile);

        // Language, user type and smart key access type are translated from panel values to domain
        // enums through the AutoMapper profile.
        var personLanguage = _mapper.Map<PersonLanguage>(user.Language);

        return await _personService.CreateAsync(new PersonName(user.FirstName, user.LastName), user.Passcode, false, false, null, null, personSmartKey, personAccess, personLanguage, false, cancellationToken);
    }

    /// <summary>
    /// Commits every person and device link staged since the last save. Both a failed save response
    /// and a thrown exception become a DatabaseError result, so this method does not throw for save
    /// errors.
    /// </summary>
    private async Task<SynchronizationResult> SaveDataAsync(CancellationToken cancellationToken)
    {
        try
        {
            var saveDomainResponse = await _personRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

            return saveDomainResponse.Successful
                ? SynchronizationResult.Success(SynchronizationAction.ImportLocalUser)
                : SynchronizationResult.Failed(SynchronizationAction.ImportLocalUser, SynchronizationErrorType.DatabaseError, saveDomainResponse);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed.", nameof(SynchronizeLocalUsersCommandHandler));
            return SynchronizationResult.Failed(SynchronizationAction.ImportLocalUser, SynchronizationErrorType.DatabaseError, e);
        }
    }
}
