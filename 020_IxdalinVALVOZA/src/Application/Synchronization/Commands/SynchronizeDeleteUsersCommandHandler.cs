/*
 * Removes users from access panels that should no longer hold them, then deletes the device
 * assignments behind successful removals and reports one result per deletion, grouped by device.
 * Handle expands the assignments of multi-device persons into per-login, per-device records, asks
 * the determiner for delete actions on each panel, and starts one asynchronous deletion sequence
 * per panel so that panels proceed concurrently. Inside a panel the deletions run one at a time,
 * because each call uses the sync ID that the previous call stored on that panel's shared
 * MapUserModelList. Assignment cleanup runs only after every panel task has finished. Failures are
 * logged instead of thrown; an exception that escapes to Handle's catch leaves the returned
 * response empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Microsoft.Extensions.Logging;
using Ixdalin.VALVOZA.Application.Synchronization.Determiners;
using Ixdalin.VALVOZA.Models.Devices;
using Ixdalin.VALVOZA.Models.Maps;
using Ixdalin.VALVOZA.Models.Synchronization;
using System;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Services;
using MediatR;
using Ixdalin.VALVOZA.Providers;

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands
{
    internal sealed class SynchronizeDeleteUsersCommandHandler : IRequestHandler<SynchronizeDeleteUsersCommand, SynchronizationMediatorResponse>
    {
        private readonly ILogger<SynchronizeDeleteUsersCommandHandler> _logger;
        private readonly IDeviceProvider _deviceProvider;
        private readonly ISynchronizationDeleteUserActionDeterminer _synchronizationDeleteUserActionDeterminer;
        private readonly IDeviceAssignmentService _deviceAssignmentService;

        public SynchronizeDeleteUsersCommandHandler(
            ILogger<SynchronizeDeleteUsersCommandHandler> logger,
            IDeviceProvider deviceProvider,
            ISynchronizationDeleteUserActionDeterminer synchronizationDeleteUserActionDeterminer,
            IDeviceAssignmentService deviceAssignmentsService)
        {
            _logger = logger ?? throw new System.ArgumentNullException(nameof(logger));
            _deviceProvider = deviceProvider ?? throw new System.ArgumentNullException(nameof(deviceProvider));
            _synchronizationDeleteUserActionDeterminer = synchronizationDeleteUserActionDeterminer ?? throw new System.ArgumentNullException(nameof(synchronizationDeleteUserActionDeterminer));
            _deviceAssignmentService = deviceAssignmentsService ?? throw new ArgumentNullException(nameof(deviceAssignmentsService));
        }

        /// <summary>
        /// Builds its result only after all panel tasks and the assignment cleanup have completed,
        /// so any exception thrown before the grouping loop produces an empty response rather than
        /// a partial one.
        /// </summary>
        public async Task<SynchronizationMediatorResponse> Handle(SynchronizeDeleteUsersCommand request, CancellationToken cancellationToken)
        {
            if (request is null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            _logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeDeleteUsersCommandHandler));

            Dictionary<Device, List<SynchronizationResult>> response = new Dictionary<Device, List<SynchronizationResult>>();

            try
            {
                var synchronizationData = request.SynchronizationData;
                // Each task yields one panel's outcomes, keyed by the action that produced them.
                var allDeletionResults = new List<Task<IReadOnlyDictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>>>>();

                // The pattern `is not null and true` keeps only persons whose IsMultiDeviceUser is
                // true; null and false are both excluded. The flattened list is built once and
                // shared by every panel's determination.
                var flattenedPersonDeviceAssignments = FlattenDeviceAssignments(
                    synchronizationData.DeviceAssignments.Where(x => x.Key.IsMultiDeviceUser is not null and true)
                        .ToDictionary(x => x.Key, x => x.Value),
                    synchronizationData.DevicesOfDeviceGroups);

                foreach (var panelCurrentData in request.SynchronizationData.PanelsCurrentData)
                {
                    // Cancellation is checked only before each panel's determination; tasks
                    // already started keep running with the same token.
                    cancellationToken.ThrowIfCancellationRequested();

                    // Null MultiUserRanges is replaced with an empty list so the determiner always
                    // receives a collection.
                    var usersToRemove = _synchronizationDeleteUserActionDeterminer
                        .DetermineActions(panelCurrentData.Key, panelCurrentData.Value.UserData, flattenedPersonDeviceAssignments,
                                          synchronizationData.Context.MultiUserRanges ?? new List<MultiUserRange>(),
                                          request.CreatedDeviceAssignments);

                    // A panel with no actions starts no task and so adds nothing to the response.
                    if (usersToRemove != null && usersToRemove.Any())
                    {
                        // The task starts running at once, so later panels begin their deletions
                        // while earlier ones are still awaiting the device.
                        allDeletionResults.Add(SynchronizePersonDeleteAsync(usersToRemove.ToList(), panelCurrentData.Value.UserData, cancellationToken));
                    }
                }

                // If any panel task faults, WhenAll rethrows, control jumps to the catch, and
                // neither cleanup nor grouping happens.
                var deviceSynchronizationResults = await Task.WhenAll(allDeletionResults);

                // Empty only when no panel produced any actions.
                if (deviceSynchronizationResults.Any())
                {
                    await DeleteDeviceAssignments(deviceSynchronizationResults, synchronizationData, cancellationToken);
                }

                // Groups by each action's DeviceToDeleteFrom; for example, two results on device A
                // and one on device B become A: [r1, r2] and B: [r3].
                foreach (var result in deviceSynchronizationResults.Select(x => x.Values).SelectMany(x => x))
                {
                    if (!response.ContainsKey(result.Key))
                    {
                        response.Add(result.Key, new List<SynchronizationResult>());
                    }

                    response[result.Key].Add(result.Value);
                }
            }
            catch (Exception e)
            {
                // Swallowed so the caller always gets a response object; it carries whatever
                // response holds at this point.
                _logger.LogError(e, "{Handler} failed.", nameof(SynchronizeDeleteUsersCommandHandler));
            }

            return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(
                response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
        }

        /// <summary>
        /// Runs the actions strictly in sequence; concurrent calls on one panel would all read the
        /// same sync ID before any call could update it.
        /// </summary>
        private async Task<IReadOnlyDictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>>> SynchronizePersonDeleteAsync(
            List<DeleteUserAction> usersToRemove, MapUserModelList currentDeviceData, CancellationToken cancellationToken)
        {
            Dictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>> listOfSynchronizationResults = new Dictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>>();
            foreach (var user in usersToRemove)
            {
                // Reads the panel's current sync ID just before each call, so after a success it
                // carries the ID returned by the previous deletion.
                user.DeleteUserModel.UserModelSyncID = currentDeviceData.UserModelSyncID;
                // Never throws for device errors, so one failed user does not stop the remaining
                // users on this panel.
                var action = await SynchronizePersonDelete(user, currentDeviceData, cancellationToken);
                listOfSynchronizationResults.Add(user, action);
            }

            return listOfSynchronizationResults;

        }

        /// <summary>
        /// Turns every outcome into a device/result pair. On failure currentDeviceData is left
        /// unchanged, so the next action on this panel reuses the last known sync ID.
        /// </summary>
        private async Task<KeyValuePair<Device, SynchronizationResult>> SynchronizePersonDelete(DeleteUserAction deleteUserAction, MapUserModelList currentDeviceData, CancellationToken cancellationToken)
        {
            try
            {
                _logger.LogInformation("Deleting user with login ID {LoginId} in panel {Panel}", deleteUserAction.DeleteUserModel.Id, deleteUserAction.DeviceToDeleteFrom.NetworkAddress.IPV4);

                var userModelSyncId = await _deviceProvider.DeleteUserAsync(deleteUserAction.DeviceToDeleteFrom, deleteUserAction.DeleteUserModel, cancellationToken);

                // Stores the ID returned by the device so the next deletion on this panel starts
                // from it.
                currentDeviceData.UserModelSyncID = userModelSyncId.UserModelSyncID;
                // Keeps the local user list in step with the panel; a null Users list is skipped.
                currentDeviceData.Users?.Remove(deleteUserAction.DeleteUserModel.Id);

                return new KeyValuePair<Device, SynchronizationResult>(deleteUserAction.DeviceToDeleteFrom, SynchronizationResult.Success(SynchronizationAction.Deletion, null));
            }
            catch (Exception e)
            {
                _logger.LogError(e, "{Handler} failed.", nameof(SynchronizeDeleteUsersCommandHandler));

                return new KeyValuePair<Device, SynchronizationResult>(deleteUserAction.DeviceToDeleteFrom, SynchronizationResult.Failed(SynchronizationAction.Deletion, SynchronizationErrorType.Error, e, null));
            }
        }

        /// <summary>
        /// For each person, appends specific-device records first and group-expanded records after;
        /// a person without a login ID contributes nothing to either.
        /// </summary>
        private static IEnumerable<FlattenedDeviceAssignment> FlattenDeviceAssignments(
            IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> personAssignments,
            IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
        {
            var flattenedAssignments = new List<FlattenedDeviceAssignment>();
            foreach (var person in personAssignments)
            {
                var flattenedSpecificDeviceAssignments = FlattenSpecificDeviceAssignments(person);

                if (flattenedSpecificDeviceAssignments != null && flattenedSpecificDeviceAssignments.Any())
                {
                    flattenedAssignments.AddRange(flattenedSpecificDeviceAssignments);
                }

                var flattenedDeviceGroupAssignments = FlattenDeviceGroupAssignments(person, devicesOfDeviceGroups);

                if (flattenedDeviceGroupAssignments != null && flattenedDeviceGroupAssignments.Any())
                {
                    flattenedAssignments.AddRange(flattenedDeviceGroupAssignments);
                }
            }

            return flattenedAssignments;
        }

        private static IEnumerable<FlattenedDeviceAssignment> FlattenSpecificDeviceAssignments(KeyValuePair<Person, IReadOnlyList<DeviceAssignment>> person)
        {
            // The login ID identifies the user on the panel, so a record without one could not be
            // matched.
            if (person.Key.Access is null || string.IsNullOrWhiteSpace(person.Key.Access.LoginID))
            {
                return Enumerable.Empty<FlattenedDeviceAssignment>();
            }

            // Keeps only specific-device assignments that name a device; the result is lazy and is
            // materialized by the caller's AddRange.
            var personSpecificAssignments = person.Value.Where(x => x.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && x.Device is not null);

            return personSpecificAssignments.Select(pa => new FlattenedDeviceAssignment(
                person.Key.Access.LoginID,
                pa.Device is not null ? pa.Device.Id : Guid.Empty,
                pa.Id,
                pa.Deleted));
        }

        /// <summary>
        /// Expands each group assignment into one record per member device. For example, group G
        /// holding devices D1 and D2 yields two records that share G's assignment ID and Deleted
        /// flag.
        /// </summary>
        private static IEnumerable<FlattenedDeviceAssignment> FlattenDeviceGroupAssignments(KeyValuePair<Person, IReadOnlyList<DeviceAssignment>> person, IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
        {
            if (person.Key.Access is null || string.IsNullOrWhiteSpace(person.Key.Access.LoginID))
            {
                return Enumerable.Empty<FlattenedDeviceAssignment>();
            }

            List<FlattenedDeviceAssignment> specificDeviceAssignments = new List<FlattenedDeviceAssignment>();

            var personGroupAssignments = person.Value.Where(x => x.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment) && x.DeviceGroup is not null);

            if (personGroupAssignments is not null && personGroupAssignments.Any())
            {
                foreach (DeviceAssignment assignment in personGroupAssignments)
                {
                    if (assignment.DeviceGroup is not null)
                    {
                        // Groups are matched by Id rather than by reference; a group missing from
                        // the dictionary yields no records.
                        specificDeviceAssignments.AddRange(devicesOfDeviceGroups.Where(d => d.Key.Id.Equals(assignment.DeviceGroup.Id)).Select(g => g.Value).SelectMany(d => d).Select(d =>
                            new FlattenedDeviceAssignment(person.Key.Access.LoginID, d.Id, assignment.Id, assignment.Deleted)));
                    }
                }
            }

            return specificDeviceAssignments;
        }

        /// <summary>
        /// Deletes the stored assignments whose panel-side removal succeeded; errors are only
        /// logged, so the per-device results are still returned.
        /// </summary>
        private async Task DeleteDeviceAssignments(IEnumerable<IReadOnlyDictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>>> results, SynchronizationData synchronizationData, CancellationToken cancellationToken)
        {
            try
            {
                // Only actions that have an assignment ID and whose own panel deletion succeeded
                // contribute their IDs.
                var deviceAssignmentIds = results.SelectMany(x => x).Where(x => x.Key.DeviceAssignmentId != null && x.Value.Value.Successful).Select(x => x.Key.DeviceAssignmentId);

                // Searches the assignments of every person in the synchronization data, not only
                // multi-device ones, for the collected IDs.
                var deviceAssignmentsToDelete = synchronizationData.DeviceAssignments.Select(x => x.Value).SelectMany(x => x).Where(x => deviceAssignmentIds.Contains(x.Id));

                // Skips the service call when no successful action carried a matching assignment.
                if (deviceAssignmentsToDelete.Any())
                {
                    await _deviceAssignmentService.DeleteDeviceAssignmentsAsync(deviceAssignmentsToDelete, true, cancellationToken);
                }
            }
            catch (Exception e)
            {
                // Logged and swallowed so a cleanup failure does not discard the deletion results
                // already gathered.
                _logger.LogError(e, "{Handler} failed when trying to delete device assignments.", nameof(SynchronizeDeleteUsersCommandHandler));
            }
        }
    }
}
