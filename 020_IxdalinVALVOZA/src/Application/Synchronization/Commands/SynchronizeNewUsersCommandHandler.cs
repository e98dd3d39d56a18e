/*
 * Creates users on access panels for persons marked as multi-device users, and reports the outcome
 * for each device. For each such person, Handle asks the create-user determiner which panels need
 * the user. It then runs all those creations concurrently through the device provider and folds
 * the results into one list per device. Each successful creation writes the new sync ID and the
 * mapped user into the shared PanelsCurrentData, which is passed to the determiner again for every
 * later person. Failures are logged and turned into failed results or a shorter response instead
 * of being thrown, so the caller still gets a response when panels fail.
 */
using AutoMapper;
using Ixdalin.VALVOZA.Application.Synchronization.Determiners;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Models.Synchronization;
using Ixdalin.VALVOZA.Providers;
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
    internal sealed class SynchronizeNewUsersCommandHandler : IRequestHandler<SynchronizeNewUsersCommand, SynchronizationMediatorResponse>
    {
        private readonly ILogger<SynchronizeNewUsersCommandHandler> _logger;
        private readonly IMapper _mapper;
        private readonly IDeviceProvider _deviceProvider;
        private readonly ISynchronizationCreateUserActionDeterminer _synchronizationDeterminer;

        public SynchronizeNewUsersCommandHandler(
            ILogger<SynchronizeNewUsersCommandHandler> logger,
            IMapper mapper,
            IDeviceProvider deviceProvider,
            ISynchronizationCreateUserActionDeterminer synchronizationDeterminer)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _mapper = mapper ?? throw new ArgumentNullException(nameof(mapper));
            _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
            _synchronizationDeterminer = synchronizationDeterminer ?? throw new ArgumentNullException(nameof(synchronizationDeterminer));
        }


        public async Task<SynchronizationMediatorResponse> Handle(SynchronizeNewUsersCommand request, CancellationToken cancellationToken)
        {
            _logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeNewUsersCommandHandler));

            if (request is null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Collects results across all persons, keyed by device, so a device targeted for
            // several persons ends up with one combined list.
            var response = new Dictionary<Device, List<SynchronizationResult>>();

            // Any exception in the loop, including a cancellation raised by
            // ThrowIfCancellationRequested, is caught below and logged, and the results gathered
            // so far are still returned.
            try
            {
                SynchronizationData synchronizationData = request.SynchronizationData;

                // Only persons whose IsMultiDeviceUser equals true are processed; everyone else in
                // DeviceAssignments is skipped here.
                var multiDeviceUser = synchronizationData.DeviceAssignments.Keys.Where(person => person.IsMultiDeviceUser == true);
                foreach (Person? person in multiDeviceUser)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    IReadOnlyList<DeviceAssignment> deviceAssignments = synchronizationData.DeviceAssignments[person];
                    List<CreateUserAction> listOfCreateUserActions = _synchronizationDeterminer.DetermineActions(
                        person,
                        deviceAssignments,
                        synchronizationData.PanelsCurrentData,
                        synchronizationData.DevicesOfDeviceGroups,
                        synchronizationData.Context.MultiUserRanges?.ToList() ?? new List<MultiUserRange>()).ToList();

                    // All create actions for this person are awaited together before the next
                    // person starts, so persons are handled one at a time.
                    IReadOnlyList<KeyValuePair<Device, SynchronizationResult>> synchronizationResultsOfDevices =
                        await SynchronizeNewUserWithPanels(listOfCreateUserActions, synchronizationData, cancellationToken);
                    // Groups this person's results by device; for example [(A, r1), (B, r2), (A,
                    // r3)] becomes {A: [r1, r3], B: [r2]}.
                    var test = synchronizationResultsOfDevices
                        .GroupBy(result => result.Key)
                        .ToDictionary(group => group.Key, group => group.Select(result => result.Value).ToList());

                    foreach (KeyValuePair<Device, List<SynchronizationResult>> result in test)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // Merges into the running response: an existing device's list is extended,
                        // and a new device gets this person's list as it stands.
                        if (response.ContainsKey(result.Key))
                        {
                            response[result.Key].AddRange(result.Value);
                        }
                        else
                        {
                            response.Add(result.Key, result.Value);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeNewUsersCommandHandler));
            }

            // Wraps the collected lists as read-only; this line is also reached after a caught
            // failure and then holds only what was merged before it.
            return new SynchronizationMediatorResponse(
                new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(
                    response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
        }

        /// <summary>
        /// Starts one SynchronizeNewUserAsync per action without awaiting in between, so the panel
        /// calls run concurrently, then waits for all of them. Each task catches its own
        /// exceptions; if WhenAll still throws, the error is logged and an empty list is returned,
        /// so this person adds nothing to the response.
        /// </summary>
        private async Task<IReadOnlyList<KeyValuePair<Device, SynchronizationResult>>> SynchronizeNewUserWithPanels(List<CreateUserAction> listOfCreateUserActions, SynchronizationData synchronizationData, CancellationToken cancellationToken)
        {
            var listOfSynchronizationResults = new List<KeyValuePair<Device, SynchronizationResult>>();

            try
            {
                var tasks = new List<Task<KeyValuePair<Device, SynchronizationResult>>>();
                foreach (CreateUserAction createUserAction in listOfCreateUserActions)
                {
                    tasks.Add(SynchronizeNewUserAsync(createUserAction, synchronizationData, cancellationToken));
                }
                KeyValuePair<Device, SynchronizationResult>[] results = await Task.WhenAll(tasks);
                listOfSynchronizationResults.AddRange(results);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeNewUsersCommandHandler));
            }

            return listOfSynchronizationResults;
        }


        /// <summary>
        /// Creates one user on one device and reports the outcome as a device/result pair instead
        /// of throwing.
        /// </summary>
        private async Task<KeyValuePair<Device, SynchronizationResult>> SynchronizeNewUserAsync(CreateUserAction createUserAction, SynchronizationData synchronizationData, CancellationToken cancellationToken)
        {
            try
            {
                _logger.LogInformation("Creating user with login ID {LoginId} in panel {Panel}",
                    createUserAction.CreateUserModel.Id,
                    createUserAction.DeviceToBeCreatedIn.Name);
                MapUserModelSyncIDModel sync = await _deviceProvider.CreateUserAsync(createUserAction.DeviceToBeCreatedIn, createUserAction.CreateUserModel, cancellationToken);

                // Stores the sync ID returned by the panel in the shared current data for that
                // device, which later determiner calls in Handle receive.
                synchronizationData.PanelsCurrentData[createUserAction.DeviceToBeCreatedIn].UserData.UserModelSyncID = sync.UserModelSyncID;

                MapUserModelListModel test = _mapper.Map<MapUserModelListModel>(createUserAction.CreateUserModel);

                // The created user is mapped to the list model and added under its Id; when Users
                // is null the add is skipped.
                synchronizationData.PanelsCurrentData[createUserAction.DeviceToBeCreatedIn].UserData.Users?.Add(test.Id, test);

                return new KeyValuePair<Device, SynchronizationResult>(createUserAction.DeviceToBeCreatedIn, SynchronizationResult.Success(SynchronizationAction.AddNewUserToPanel));
            }
            catch (Exception ex)
            {
                // Any failure, including one from the bookkeeping after the panel call returned,
                // yields a Failed result tagged as a panel API error and carrying the exception.
                _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeNewUsersCommandHandler));
                return new KeyValuePair<Device, SynchronizationResult>(createUserAction.DeviceToBeCreatedIn, SynchronizationResult.Failed(SynchronizationAction.AddNewUserToPanel, SynchronizationErrorType.SynchronizationApiPanel, ex));
            }
        }
    }
}
