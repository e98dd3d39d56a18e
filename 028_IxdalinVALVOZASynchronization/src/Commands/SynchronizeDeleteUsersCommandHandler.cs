using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Services;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Synchronization.Determiners;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

/// <summary>
/// The synchronize delete users command handler.
/// </summary>
internal sealed class SynchronizeDeleteUsersCommandHandler : IRequestHandler<SynchronizeDeleteUsersCommand, SynchronizationMediatorResponse>
{
    /// <summary>
    /// The _logger.
    /// </summary>
    private readonly ILogger<SynchronizeDeleteUsersCommandHandler> _logger;

    /// <summary>
    /// The _device provider.
    /// </summary>
    private readonly IDeviceProvider _deviceProvider;

    /// <summary>
    /// The _synchronization delete user action determiner service.
    /// </summary>
    private readonly ISynchronizationDeleteUserActionDeterminer _synchronizationDeleteUserActionDeterminer;

    /// <summary>
    /// The _device assignment service.
    /// </summary>
    private readonly IDeviceAssignmentService _deviceAssignmentService;

    /// <summary>
    /// Initializes a new instance of the <see cref="SynchronizeDeleteUsersCommandHandler"/> class.
    /// </summary>
    /// <param name="logger">
    /// The logger.
    /// </param>
    /// <param name="deviceProvider">
    /// The device provider.
    /// </param>
    /// <param name="synchronizationDeleteUserActionDeterminer">
    /// The synchronization delete user action determiner service.
    /// </param>
    /// <param name="deviceAssignmentsService">
    /// The device assignments service.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when one of the dependencies is null.
    /// </exception>
    public SynchronizeDeleteUsersCommandHandler(
        ILogger<SynchronizeDeleteUsersCommandHandler> logger,
        IDeviceProvider deviceProvider,
        ISynchronizationDeleteUserActionDeterminer synchronizationDeleteUserActionDeterminer,
        IDeviceAssignmentService deviceAssignmentsService)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _synchronizationDeleteUserActionDeterminer = synchronizationDeleteUserActionDeterminer ?? throw new ArgumentNullException(nameof(synchronizationDeleteUserActionDeterminer));
        _deviceAssignmentService = deviceAssignmentsService ?? throw new ArgumentNullException(nameof(deviceAssignmentsService));
    }

    /// <summary>
    /// Returns an instance of <see cref="SynchronizationMediatorResponse"/>
    /// containing the results of the deletion of users in panels.
    /// </summary>
    /// <param name="request">
    /// The synchronize delete users command. 
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    /// <returns>
    /// The <see cref="Task"/>.
    /// </returns> 
    public async Task<SynchronizationMediatorResponse> Handle(SynchronizeDeleteUsersCommand request, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeDeleteUsersCommandHandler));

        ArgumentNullException.ThrowIfNull(request, nameof(request));

        // Devices map to their per-user results and are filled only from completed deletes.
        Dictionary<Device, List<SynchronizationResult>> response = [];

        try
        {
            SynchronizationData data = request.SynchronizationData;

            List<Task<IReadOnlyDictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>>>> syncTasks = [];

            // Only persons flagged as multi-device users are flattened. A null IsMultiDeviceUser
            // counts as false. The flattened list is built once and shared by every panel's
            // determination.
            List<FlattenedDeviceAssignment>  allDeviceAssignments = FlattenDeviceAssignments(
                data.DeviceAssignments.Where(x => x.Key.IsMultiDeviceUser.HasValue && x.Key.IsMultiDeviceUser.Value)
                    .ToDictionary(x => x.Key, x => x.Value), data.DevicesOfDeviceGroups);

            // Panels are walked in sequence to build the work, but each panel's deletes start at
            // once. Different panels therefore run concurrently, while deletes within a panel stay
            // ordered.
            foreach (KeyValuePair<Device, DeviceData> panel in request.SynchronizationData.PanelsCurrentData)
            {
                cancellationToken.ThrowIfCancellationRequested();

                IReadOnlyList<DeleteUserAction> usersToBeDeleted =
                    _synchronizationDeleteUserActionDeterminer.DetermineActions(
                        panel.Key, panel.Value.UserData, allDeviceAssignments,
                        data.Context.MultiUserRanges ?? [],
                        request.CreatedDeviceAssignments);

                // Panels with nothing to delete add no task, so they get no entry in the response.
                if (usersToBeDeleted != null && usersToBeDeleted.Any())
                {
                    syncTasks.Add(SynchronizePersonDeleteAsync(usersToBeDeleted.ToList(), panel.Value.UserData, cancellationToken));
                }
            }

            IReadOnlyDictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>>[] deviceSynchronizationResults =
                await Task.WhenAll(syncTasks);

            // Assignments are removed only after every panel's deletes have finished, so their
            // success flags are known.
            if (deviceSynchronizationResults.Length > 0)
            {
                await DeleteDeviceAssignments(deviceSynchronizationResults, data, cancellationToken);
            }

            // Results are grouped by device. Each panel adds one entry for each user it tried to
            // delete.
            foreach (KeyValuePair<Device, SynchronizationResult> result in deviceSynchronizationResults
                .SelectMany(x => x.Values))
            {
                if (!response.TryGetValue(result.Key, out List<SynchronizationResult>? collection))
                {
                    collection = new List<SynchronizationResult>();
                    response.Add(result.Key, collection);
                }

                collection.Add(result.Value);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed.", nameof(SynchronizeDeleteUsersCommandHandler));
        }

        // The lists are exposed through a read-only wrapper. The lists inside are the same
        // instances, not copies.
        return new SynchronizationMediatorResponse(
            new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(response.ToDictionary(
                x => x.Key, x =>
                    (IReadOnlyList<SynchronizationResult>)x.Value)));
    }

    /// <summary>
    /// Synchronize device data and deletes the users on the panels as specified in the <paramref name="usersToRemove" />.
    /// </summary>
    /// <param name="usersToRemove">
    /// The list of <see cref="DeleteUserAction"/>.
    /// </param>
    /// <param name="currentDeviceData">
    /// The current device data of the device specified in the <paramref name="usersToRemove" />.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    /// <returns>
    /// The <see cref="IReadOnlyDictionary{TKey,TValue}"/>.
    /// </returns>
    private async Task<IReadOnlyDictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>>> SynchronizePersonDeleteAsync(
        List<DeleteUserAction> usersToRemove,
        MapUserModelList currentDeviceData,
        CancellationToken cancellationToken)
    {
        Dictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>> listOfSynchronizationResults =
            new();

        foreach (DeleteUserAction user in usersToRemove)
        {
            // Each action is stamped with the panel's latest sync ID just before its delete. The
            // actions for one panel run in sequence so each one sees the sync ID returned by the
            // previous delete. Running them in parallel would send stale sync IDs.
            user.DeleteUserModel.UserModelSyncID = currentDeviceData.UserModelSyncID;

            KeyValuePair<Device, SynchronizationResult> syncResult =
                await SynchronizePersonDelete(user, currentDeviceData, cancellationToken);

            listOfSynchronizationResults.Add(user, syncResult);
        }

        return listOfSynchronizationResults;
    }

    /// <summary>
    /// Deletes the provided users and updates the cached device data.
    /// </summary>
    /// <param name="deleteUserAction">
    /// The <see cref="DeleteUserAction"/>.
    /// </param>
    /// <param name="currentDeviceData">
    /// The current device data of the device specified in the <paramref name="deleteUserAction" />.
    /// </param>
    /// <param name="cancellationToken">
    /// The cancellation token.
    /// </param>
    /// <returns>
    /// The <see cref="Task"/>.
    /// </returns>
    private async Task<KeyValuePair<Device, SynchronizationResult>> SynchronizePersonDelete(
        DeleteUserAction deleteUserAction,
        MapUserModelList currentDeviceData,
        CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogInformation("Deleting user with login ID {LoginId} in panel {Panel}",
                deleteUserAction.DeleteUserModel.Id, deleteUserAction.DeviceToDeleteFrom.Name);

            MapUserModelSyncIDModel response = await _deviceProvider.DeleteUserAsync(deleteUserAction.DeviceToDeleteFrom,
                deleteUserAction.DeleteUserModel, cancellationToken);

            // Keep the cached panel data in step with the panel. The new sync ID feeds the next
            // delete on this panel, and removing the user keeps the cached user list matching the
            // panel. Users may be null, in which case only the sync ID is updated.
            currentDeviceData.UserModelSyncID = response.UserModelSyncID;
            currentDeviceData.Users?.Remove(deleteUserAction.DeleteUserModel.Id);

            return new KeyValuePair<Device, SynchronizationResult>(deleteUserAction.DeviceToDeleteFrom,
                SynchronizationResult.Success(SynchronizationAction.DeleteUser));
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed.", nameof(SynchronizeDeleteUsersCommandHandler));

            return new KeyValuePair<Device, SynchronizationResult>(deleteUserAction.DeviceToDeleteFrom,
                SynchronizationResult.Failed(SynchronizationAction.DeleteUser,
                    SynchronizationErrorType.PanelRequestError, e));
        }
    }

    /// <summary>
    /// Flattens the device assignments.
    /// </summary>
    /// <param name="personAssignments">
    /// person mapping to the specifically assigned devices and device groups.
    /// </param>
    /// <param name="devicesOfDeviceGroups">
    /// device mapping to the device groups.
    /// </param>
    /// <returns>
    /// The <see cref="List{T}"/> of FlattenedDeviceAssignment.
    /// </returns>
    private static List<FlattenedDeviceAssignment> FlattenDeviceAssignments(
        IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> personAssignments,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
    {
        List<FlattenedDeviceAssignment> allDeviceAssignments = [];

        foreach (var person in personAssignments)
        {
            var deviceAssignments = FlattenSpecificDeviceAssignments(person);
            if (deviceAssignments != null && deviceAssignments.Any())
            {
                allDeviceAssignments.AddRange(deviceAssignments);
            }

            var deviceAssignmentsFromDevicesOfGroups =
                FlattenDeviceGroupAssignments(person, devicesOfDeviceGroups);
            if (deviceAssignmentsFromDevicesOfGroups != null && deviceAssignmentsFromDevicesOfGroups.Any())
            {
                allDeviceAssignments.AddRange(deviceAssignmentsFromDevicesOfGroups);
            }
        }

        return allDeviceAssignments;
    }

    /// <summary>
    /// Flattens the device assignments for the specific device assignments.
    /// </summary>
    /// <param name="person">
    /// The person.
    /// </param>
    /// <returns>
    /// The <see cref="IEnumerable{T}"/>.
    /// </returns>
    private static IEnumerable<FlattenedDeviceAssignment> FlattenSpecificDeviceAssignments(
        KeyValuePair<Person, IReadOnlyList<DeviceAssignment>> person)
    {
        // A person without access data or a login ID yields nothing, because the flattened entries
        // are keyed by login ID.
        if (person.Key.Access == null || string.IsNullOrWhiteSpace(person.Key.Access.LoginID))
        {
            return Enumerable.Empty<FlattenedDeviceAssignment>();
        }

        // Only specific assignments with a device are kept. Because Device is already filtered to
        // non-null, the Guid.Empty fallback is never reached.
        return person.Value.Where(x => x.AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && x.Device != null).Select(pa =>
            new FlattenedDeviceAssignment(person.Key.Access.LoginID,
                pa.Device != null ? pa.Device.Id : Guid.Empty, pa.Id, pa.Deleted));
    }

    /// <summary>
    /// Flattens the device assignments of devices that are contained in device groups.
    /// </summary>
    /// <param name="person">
    /// The person.
    /// </param>
    /// <param name="devicesOfDeviceGroups">
    /// The devices Of Device Groups.
    /// </param>
    /// <returns>
    /// The <see cref="IEnumerable{T}"/>.
    /// </returns>
    private static IEnumerable<FlattenedDeviceAssignment> FlattenDeviceGroupAssignments(
        KeyValuePair<Person, IReadOnlyList<DeviceAssignment>> person,
        IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> devicesOfDeviceGroups)
    {
        // The same login ID guard applies here as for specific assignments.
        if (person.Key.Access == null || string.IsNullOrWhiteSpace(person.Key.Access.LoginID))
        {
            return Enumerable.Empty<FlattenedDeviceAssignment>();
        }

        List<FlattenedDeviceAssignment> flattenedAssignments = [];

        foreach (DeviceAssignment assignment in person.Value.Where(x =>
                     x.AssignmentType.Equals(DeviceAssignmentType.GroupAssignment) && x.DeviceGroup != null))
        {
            // Group assignments expand to one entry per device in the group, all sharing the
            // assignment's Id and Deleted flag. A group that is missing from devicesOfDeviceGroups
            // adds nothing. If several keys share the group Id, the devices repeat.
            flattenedAssignments.AddRange(devicesOfDeviceGroups
                .Where(d => d.Key.Id.Equals(assignment.DeviceGroup!.Id)).Select(g => g.Value).SelectMany(d =>
                    d.Select(d => new FlattenedDeviceAssignment(person.Key.Access.LoginID,
                        d.Id, assignment.Id, assignment.Deleted))));
        }

        return flattenedAssignments;
    }

    /// <summary>
    /// Removes the stored device assignments that are linked to panels where a delete succeeded.
    /// </summary>
    private async Task DeleteDeviceAssignments(
        IEnumerable<IReadOnlyDictionary<DeleteUserAction, KeyValuePair<Device, SynchronizationResult>>>
            results,
        SynchronizationData synchronizationData,
        CancellationToken cancellationToken)
    {
        try
        {
            // Select only the assignment IDs of actions whose own delete succeeded. The check is
            // per action, so failed deletes keep their assignments. Actions with no ID are skipped.
            var deviceAssignmentIds = results
                .SelectMany(x => x.Where(y => y.Key.DeviceAssignmentId.HasValue && y.Value.Value.Successful)
                    .Select(y => y.Key.DeviceAssignmentId));

            // This query is lazy. Contains re-enumerates the ID query for every assignment, and
            // Any plus the service call each run the whole chain again.
            var deviceAssignmentsToDelete = synchronizationData.DeviceAssignments
                .SelectMany(x => x.Value).Where(x =>
                    deviceAssignmentIds.Contains(x.Id));

            // The service is skipped when nothing matches. The second argument passed is true.
            if (deviceAssignmentsToDelete.Any())
            {
                await _deviceAssignmentService.DeleteDeviceAssignmentsAsync(deviceAssignmentsToDelete, true, cancellationToken);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed when trying to delete device assignments.", nameof(SynchronizeDeleteUsersCommandHandler));
        }
    }
}
