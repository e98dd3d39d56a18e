/*
 * Imports users reported by each device in the synchronization data as new persons with a device
 * assignment, skipping users already known for that device. Handle goes through the devices one by
 * one and filters each device's users through UsersToImport. It then creates a person and an
 * assignment for each remaining user, and commits the pending changes once per device through the
 * person repository's unit of work. Each user yields its own success or failure result. A failed
 * commit replaces all of that device's results with the commit failure. Any exception escaping
 * this flow is logged, and the results gathered so far are still returned.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.Extensions;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    /// <summary>
    /// Defines the <see cref="SynchronizeLocalUsersCommandHandler" />.
    /// </summary>
    internal sealed class SynchronizeLocalUsersCommandHandler : IRequestHandler<SynchronizeLocalUsersCommand, SynchronizationMediatorResponse>
    {
        private readonly ILogger<SynchronizeLocalUsersCommandHandler> _logger;
        private readonly IPersonRepository _personRepository;
        private readonly IPersonService _personService;
        private readonly IDeviceAssignmentService _deviceAssignmentService;
        private readonly ISmartKeyProfileRepository _smartKeyProfileRepository;
        private readonly IAccessProfileRepository _accessProfileRepository;
        private readonly IMapper _mapper;

        /// <summary>
        /// Every dependency is required; passing null for any of them throws ArgumentNullException.
        /// </summary>
        public SynchronizeLocalUsersCommandHandler(
            ILogger<SynchronizeLocalUsersCommandHandler> logger,
            IPersonRepository personRepository,
            IPersonService personService,
            IDeviceAssignmentService deviceAssignmentService,
            ISmartKeyProfileRepository smartKeyProfileRepository,
            IAccessProfileRepository accessProfileRepository,
            IMapper mapper)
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

            if (request is null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Results are keyed by device, and only devices that had at least one user to import
            // get an entry.
            var response = new Dictionary<Device, List<SynchronizationResult>>();

            try
            {

                // Without multi-user ranges, no device is processed and an empty response is
                // returned.
                if (request.SynchronizationData.Context.MultiUserRanges == null)
                {
                    _logger.LogInformation("Multi device ranges not found. The local users cannot be synchronized.");
                    return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(response.ToDictionary(x => x.Key, x => x.Value as IReadOnlyList<SynchronizationResult>)));
                }

                // These integer IDs are compared against user keys in UsersToImport after being
                // formatted as three-digit strings.
                var multiDeviceUserRanges = request.SynchronizationData.Context.MultiUserRanges.GetMultiUserIds();

                foreach (var device in request.SynchronizationData.PanelsCurrentData)
                {
                    // A cancellation exception thrown here is caught by the outer catch, so the
                    // caller gets the partial response instead of an exception.
                    cancellationToken.ThrowIfCancellationRequested();

                    // A device whose user list is null is skipped and gets no entry in the
                    // response.
                    if (device.Value.UserData.Users != null)
                    {
                        var result = new List<SynchronizationResult>();
                        var users = UsersToImport(device.Value.UserData.Users, device.Key.Id, multiDeviceUserRanges, request.SynchronizationData.DeviceAssignments);
                        foreach (var user in users)
                        {
                            cancellationToken.ThrowIfCancellationRequested();

                            // Users are imported one after another; each call catches its own
                            // exceptions, so one failing user does not stop the others.
                            result.Add(await NewPersonAndDeviceAssingnmentAsync(device.Key, user.Value, cancellationToken));
                        }

                        // Commits happen once per device, so changes saved for earlier devices
                        // remain even if a later device fails.
                        if (result.Any())
                        {
                            var saveResult = await SaveDataAsync(cancellationToken);
                            if (saveResult.Successful)
                            {
                                response.Add(device.Key, result);
                            }
                            else
                            {
                                // Each per-user result is replaced by the same save failure, so
                                // the count still matches the users: three users and a failed save
                                // give three copies of the failure.
                                response.Add(device.Key, result.Select(x => saveResult).ToList());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed here, and the response built so far is returned
                // below.
                _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeLocalUsersCommandHandler));
            }

            // The mutable lists are exposed as IReadOnlyList values inside a read-only wrapper
            // around a copied dictionary.
            return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(response.ToDictionary(x => x.Key, x => x.Value as IReadOnlyList<SynchronizationResult>)));
        }

        /// <summary>
        /// A user is kept only if its key is not a multi-user ID and no person with a matching
        /// Access.LoginID has an assignment to this device. For example, multi-user ID 7 becomes
        /// "007", which excludes the key "007" but not "7".
        /// </summary>
        private static Dictionary<string, MapUserModelListModel> UsersToImport(Dictionary<string, MapUserModelListModel> users, Guid deviceId, IReadOnlyList<int> multideviceUserRanges, IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> deviceAssignments)
            => users.Where(user => !multideviceUserRanges.Select(x => x.ToString("000")).Contains(user.Key) &&
                                   !deviceAssignments.Any(x => x.Value.Any(deviceAssignment => deviceAssignment.Device?.Id == deviceId) &&
                                                               x.Key.Access?.LoginID == user.Key)).ToDictionary(x => x.Key, x => x.Value);

        /// <summary>
        /// Success here only means the person and assignment were created; persistence happens
        /// later in SaveDataAsync, whose failure overrides this result.
        /// </summary>
        private async Task<SynchronizationResult> NewPersonAndDeviceAssingnmentAsync(Device device, MapUserModelListModel user, CancellationToken cancellationToken)
        {
            try
            {
                var person = await CreatePersonAsync(user, cancellationToken);

                await _deviceAssignmentService.CreateDeviceAssignmentAsync(person, device, false, cancellationToken);

                _logger.LogInformation("Importing local user with login ID {LoginId} from the panel {Panel}.", user?.Id, device.Name);

                return SynchronizationResult.Success(SynchronizationAction.ImportPerson);
            }
            catch (Exception ex)
            {
                // Any failure, including a lookup or date conversion error in CreatePersonAsync,
                // is reported as a DomainFailure for this user only.
                _logger.LogError(ex, "Error when trying to import local user with login ID {LoginId} from the panel {Panel}.", user?.Id, device.Name);

                return SynchronizationResult.Failed(SynchronizationAction.ImportPerson, SynchronizationErrorType.DomainFailure, ex);
            }
        }

        private async Task<Person> CreatePersonAsync(MapUserModelListModel user, CancellationToken cancellationToken)
        {
            // The smart key profile is looked up by name only when a name is given; if the name is
            // empty or no profile is found, the person gets no smart key.
            var smartKey = string.IsNullOrEmpty(user.SmartkeyModelName) ? null : await _smartKeyProfileRepository.GetByNameAsync(user.SmartkeyModelName, cancellationToken);
            var personSmartKey = smartKey == null ? null : new PersonSmartKey(smartKey, _mapper.Map<PersonSmartKeyType>(user.SmartkeyAccessType), user.SmartkeyToken);

            // The access profile is resolved the same way and may be null when passed into
            // PersonAccess.
            var accessProfile = string.IsNullOrEmpty(user.AccessModel) ? null : await _accessProfileRepository.GetByNameAsync(user.AccessModel, cancellationToken);

            // Convert.ToDateTime throws FormatException on an unparsable date; an empty
            // ActiveUntil means no end date is set.
            var personAccess = new PersonAccess(Convert.ToDateTime(user.ActiveFrom), string.IsNullOrEmpty(user.ActiveUntil) ? null : Convert.ToDateTime(user.ActiveUntil), user.Active, user.PasscodeChngRqd, user.UseExtendedDelay, user.Id, _mapper.Map<PersonAccessType>(user.UserType), accessProfile);
            // Language and user type are converted through AutoMapper, so unmapped values depend
            // on the configured maps.
            var personLanguage = _mapper.Map<PersonLanguage>(user.Language);
            var personName = new PersonName(user.FirstName, user.LastName);

            // Imported persons get fixed defaults: time-based profiles disabled, not blacklisted,
            // duty change not blocked, and no note or persistent identification code.
            return await _personService.CreateAsync(
                personName,
                user.Passcode,
                timeBasedProfilesEnabled: false,
                isBlacklisted: false,
                persistentIdentificationCode: null,
                note: null,
                personSmartKey,
                personAccess,
                personLanguage,
                isDutyChangeBlocked: false,
                cancellationToken);
        }

        /// <summary>
        /// Commits every pending change held by the person repository's unit of work and turns the
        /// outcome into a single result.
        /// </summary>
        private async Task<SynchronizationResult> SaveDataAsync(CancellationToken cancellationToken)
        {
            try
            {
                var saveResult = await _personRepository.UnitOfWork.SaveEntitiesAsync(cancellationToken);

                if (saveResult.Successful)
                {
                    return SynchronizationResult.Success(SynchronizationAction.ImportPerson);
                }

                // An unsuccessful save result and a thrown exception are both reported as
                // MapUmAdapterFailure, with the save result or the exception attached.
                return SynchronizationResult.Failed(SynchronizationAction.ImportPerson, SynchronizationErrorType.MapUmAdapterFailure, saveResult);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeLocalUsersCommandHandler));

                return SynchronizationResult.Failed(SynchronizationAction.ImportPerson, SynchronizationErrorType.MapUmAdapterFailure, ex);
            }
        }
    }
}
