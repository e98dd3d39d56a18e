/*
 * Creates user accounts on panel devices for every person flagged as a multi-device user, and
 * reports the outcome for each device. Handle takes those persons one at a time and asks the
 * create-user determiner which panels need the user. SynchronizeNewUserWithPanels then starts one
 * SynchronizeNewUserAsync call per action and awaits them together. Each successful creation
 * writes the panel's returned sync ID and the new user into the shared PanelsCurrentData, so later
 * determinations in the same run see it. Results from every person are merged into one list per
 * device, and failures are logged and turned into results instead of being thrown.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Synchronization.Determiners;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;

namespace Ixdalin.VALVOZA.Synchronization.Commands
{
    internal sealed class SynchronizeNewUsersCommandHandler : IRequestHandler<SynchronizeNewUsersCommand, SynchronizationMediatorResponse>
    {
        #region Fields
        private readonly ILogger<SynchronizeNewUsersCommandHandler> _logger;
        private readonly IMapper _mapper;
        private readonly IDeviceProvider _deviceProvider;
        /// <summary>
        /// Decides, for each person, which CreateUserAction entries are needed; this handler only
        /// carries out what it returns.
        /// </summary>
        private readonly ISynchronizationCreateUserActionDeterminer _synchronizationDeterminer;
        #endregion

        #region Constructors
        public SynchronizeNewUsersCommandHandler(ILogger<SynchronizeNewUsersCommandHandler> logger,
                                                 IMapper mapper,
                                                 IDeviceProvider deviceProvider,
                                                 ISynchronizationCreateUserActionDeterminer synchronizationDeterminer)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
            _synchronizationDeterminer = synchronizationDeterminer ?? throw new ArgumentNullException(nameof(synchronizationDeterminer));
        }
        #endregion

        #region Methods
        public async Task<SynchronizationMediatorResponse> Handle(SynchronizeNewUsersCommand request, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeNewUsersCommandHandler));
            ArgumentNullException.ThrowIfNull(request);

            var response = new Dictionary<Device, List<SynchronizationResult>>();

            try
            {
                SynchronizationData synchronizationData = request.SynchronizationData;
                // A null IsMultiDeviceUser counts as false, so only persons explicitly set to true
                // are synchronized; every other key in DeviceAssignments is ignored here.
                IEnumerable<Person> multiDevicePersons = synchronizationData.DeviceAssignments.Keys.Where(person => person.IsMultiDeviceUser is not null && (bool)person.IsMultiDeviceUser);

                foreach (Person person in multiDevicePersons)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // The person was taken from DeviceAssignments.Keys, so this lookup uses a key
                    // that is present.
                    IReadOnlyList<DeviceAssignment> deviceAssignments = synchronizationData.DeviceAssignments[person];
                    // A null MultiUserRanges is passed as an empty list, so the determiner never
                    // receives null. PanelsCurrentData already holds the creations of earlier
                    // persons, because each batch is awaited before the next person starts.
                    IReadOnlyList<CreateUserAction> createUserActions = _synchronizationDeterminer.DetermineActions(person,
                                                                                                                    deviceAssignments,
                                                                                                                    synchronizationData.PanelsCurrentData,
                                                                                                                    synchronizationData.DevicesOfDeviceGroups,
                                                                                                                    synchronizationData.Context.MultiUserRanges?.ToList() ?? new List<Domain.Models.MultiUserRange>());

                    // The flat list of device and result pairs is grouped by device; for example,
                    // results A1, B1, A2 become A:[A1, A2] and B:[B1].
                    foreach (KeyValuePair<Device, List<SynchronizationResult>> result in (await SynchronizeNewUserWithPanels(createUserActions.ToList(), synchronizationData, cancellationToken))
                                                                                    .GroupBy(result => result.Key)
                                                                                    .ToDictionary(group => group.Key, group => group.Select(result => result.Value).ToList()))
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // A device already seen for an earlier person gets the new results
                        // appended to its list; otherwise this person's list is added as it is.
                        if (response.TryGetValue(result.Key, out List<SynchronizationResult>? mediatorResult))
                        {
                            mediatorResult.AddRange(result.Value);
                        }
                        else
                        {
                            response.Add(result.Key, result.Value);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception, including the OperationCanceledException from the cancellation
                // checks, ends the loop and is only logged; the results merged so far are still
                // returned.
                _logger.LogError(exception, "{Handler} failed.", nameof(SynchronizeNewUsersCommandHandler));
            }

            // Each list is exposed as IReadOnlyList inside a read-only dictionary; with no
            // multi-device persons, or an early failure, the response is simply empty.
            return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
        }

        /// <summary>
        /// All create calls are started before any is awaited, so the panels are contacted
        /// concurrently, and the results come back in the order of the actions.
        /// </summary>
        private async Task<IReadOnlyList<KeyValuePair<Device, SynchronizationResult>>> SynchronizeNewUserWithPanels(List<CreateUserAction> listOfCreateUserActions,
                                                                                                                    SynchronizationData synchronizationData,
                                                                                                                    CancellationToken cancellationToken)
        {
            var listOfSynchronizationResults = new List<KeyValuePair<Device, SynchronizationResult>>();

            try
            {
                var tasks = new List<Task<KeyValuePair<Device, SynchronizationResult>>>();

                foreach (CreateUserAction createUserAction in listOfCreateUserActions)
                {
                    tasks.Add(SynchronizeNewUserAsync(createUserAction, synchronizationData, cancellationToken));
                }
                // SynchronizeNewUserAsync turns its own exceptions into failed results, so WhenAll
                // normally completes; if it does throw, nothing is added and the whole batch
                // returns an empty list.
                var synchronizationResults = await Task.WhenAll(tasks);
                listOfSynchronizationResults.AddRange(synchronizationResults);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "{Handler} failed.", nameof(SynchronizeNewUsersCommandHandler));
            }

            return listOfSynchronizationResults;
        }

        /// <summary>
        /// Returns the target device paired with a success or failure result, so one failing panel
        /// does not stop the others.
        /// </summary>
        private async Task<KeyValuePair<Device, SynchronizationResult>> SynchronizeNewUserAsync(CreateUserAction createUserAction, SynchronizationData synchronizationData, CancellationToken cancellationToken)
        {
            try
            {
                _logger.LogInformation("Creating user with login ID {LoginId} in panel {Panel}", createUserAction.CreateUserModel.Id, createUserAction.DeviceToBeCreatedIn.Name);

                MapUserModelSyncIDModel mapUserModelSyncIdModel = await _deviceProvider.CreateUserAsync(createUserAction.DeviceToBeCreatedIn, createUserAction.CreateUserModel, cancellationToken);
                // Stores the sync ID the panel returned in the cached data for that device;
                // concurrent calls in the same batch all write into this shared PanelsCurrentData.
                synchronizationData.PanelsCurrentData[createUserAction.DeviceToBeCreatedIn].UserData.UserModelSyncID = mapUserModelSyncIdModel.UserModelSyncID;

                MapUserModelListModel mapUserModelList = _mapper.Map<MapUserModelListModel>(createUserAction.CreateUserModel);
                // The created user is added under its mapped Id only when the Users collection
                // exists; a null collection stays null.
                synchronizationData.PanelsCurrentData[createUserAction.DeviceToBeCreatedIn].UserData.Users?.Add(mapUserModelList.Id, mapUserModelList);

                return new KeyValuePair<Device, SynchronizationResult>(createUserAction.DeviceToBeCreatedIn, SynchronizationResult.Success(SynchronizationAction.CreateUser));
            }
            catch (Exception exception)
            {
                // Any exception in the try block is reported as PanelRequestError, including one
                // raised while updating the cached data after the panel call succeeded.
                _logger.LogError(exception, "{Handler} failed.", nameof(SynchronizeNewUsersCommandHandler));

                return new KeyValuePair<Device, SynchronizationResult>(createUserAction.DeviceToBeCreatedIn, SynchronizationResult.Failed(SynchronizationAction.CreateUser, SynchronizationErrorType.PanelRequestError, exception));
            }
        }
        #endregion
    }
}
