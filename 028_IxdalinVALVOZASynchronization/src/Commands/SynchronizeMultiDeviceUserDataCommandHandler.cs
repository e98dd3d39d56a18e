/*
 * Picks the users flagged as multi-device out of the request's device assignments and asks the
 * determiner which per-device actions each one needs. Each action is pushed to its panel through
 * the device provider, and a user's actions run concurrently. Each action yields up to two result
 * entries keyed by device, one for user data and one for passcode. On success, the panel's cached
 * data inside the request is updated in place. Results from all users are merged per device, and
 * exceptions are logged instead of rethrown, so the caller gets whatever was gathered before a
 * failure.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.MAP5000.Integration.Models;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Synchronization.Determiners;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;

namespace Ixdalin.VALVOZA.Synchronization.Commands;
internal sealed class SynchronizeMultiDeviceUserDataCommandHandler : IRequestHandler<SynchronizeMultiDeviceUserDataCommand,
    SynchronizationMediatorResponse>
{
    private readonly ILogger<SynchronizeMultiDeviceUserDataCommandHandler> _logger;
    private readonly IDeviceProvider _deviceProvider;
    private readonly ISynchronizationMultiDeviceUserDataActionDeterminer _synchronizationDeterminer;

    public SynchronizeMultiDeviceUserDataCommandHandler(
        ILogger<SynchronizeMultiDeviceUserDataCommandHandler> logger,
        IDeviceProvider deviceProvider,
        ISynchronizationMultiDeviceUserDataActionDeterminer synchronizationDeterminer)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _synchronizationDeterminer = synchronizationDeterminer ?? throw new ArgumentNullException(nameof(synchronizationDeterminer));
    }


    public async Task<SynchronizationMediatorResponse> Handle(SynchronizeMultiDeviceUserDataCommand request,
        CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}.", nameof(SynchronizeMultiDeviceUserDataCommandHandler));

        // This check sits outside the try block, so a null request reaches the caller as an
        // exception. A null SynchronizationData, by contrast, is caught below and produces an
        // empty response.
        ArgumentNullException.ThrowIfNull(request, nameof(request));

        // Accumulates results across all users; each device key owns one list that later users
        // extend.
        var response = new Dictionary<Device, List<SynchronizationResult>>();

        try
        {
            // Get all multi-device user
            var multiDeviceUsers = request.SynchronizationData.DeviceAssignments.Keys
                .Where(x => x.IsMultiDeviceUser.HasValue && x.IsMultiDeviceUser.Value).ToList();

            // Actions to be executed per user
            foreach (var multiDeviceUser in multiDeviceUsers)
            {
                // Cancellation is only checked between users. The resulting
                // OperationCanceledException is caught and logged below, so cancelling returns the
                // partial results rather than propagating.
                cancellationToken.ThrowIfCancellationRequested();

                var listOfActions = _synchronizationDeterminer.DetermineActions(multiDeviceUser, request.SynchronizationData.DeviceAssignments, request.SynchronizationData.PanelsCurrentData, request.SynchronizationData.DevicesOfDeviceGroups);

                // A null or empty action list means this user needs no change, so the provider is
                // never called for them.
                if (listOfActions is null || !listOfActions.Any())
                {
                    continue;
                }

                // Execute actions
                var allSynchronizationResults =
                    await SynchronizeUserDataAsync(listOfActions, request.SynchronizationData, cancellationToken);

                // Unify all results into a dictionary grouping by Device
                foreach (var deviceAndResult in allSynchronizationResults.GroupBy(result => result.Key)
                             .ToDictionary(group => group.Key, group => group.Select(result => result.Value).ToList()))
                {
                    // Example: user A produces two results for panel P1 and user B one more; B's
                    // entry is appended to A's list, leaving P1 with three results.
                    if (response.TryGetValue(deviceAndResult.Key, out var results))
                    {
                        results.AddRange(deviceAndResult.Value);

                        continue;
                    }

                    response.Add(deviceAndResult.Key, deviceAndResult.Value);
                }
            }
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed", nameof(SynchronizeMultiDeviceUserDataCommandHandler));
        }

        // The per-device lists are exposed through a read-only wrapper by casting them, not by
        // copying their contents.
        return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(response
            .ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
    }


    private async Task<IReadOnlyList<KeyValuePair<Device, SynchronizationResult>>> SynchronizeUserDataAsync(IEnumerable<MultiDeviceUserSynchronizationAction> listOfActions,
        SynchronizationData synchronizationData,
        CancellationToken cancellationToken)
    {
        // Store all possible results here
        var listOfSynchronizationResults = new List<KeyValuePair<Device, SynchronizationResult>>();

        try
        {
            // All actions for the user start at once and are awaited together. The per-action
            // overload catches its own exceptions and returns failure results. This catch
            // therefore sees only errors raised outside those calls, such as while enumerating the
            // actions.
            var responses = await Task.WhenAll(listOfActions.Select((Func<MultiDeviceUserSynchronizationAction, Task<IReadOnlyList<KeyValuePair<Device, SynchronizationResult>>>>)(passcodeAction => SynchronizeUserDataAsync(passcodeAction, synchronizationData, cancellationToken))));
            // Flattens the per-action result lists into one list of device/result pairs.
            listOfSynchronizationResults.AddRange(responses.SelectMany((Func<IReadOnlyList<KeyValuePair<Device, SynchronizationResult>>, IEnumerable<KeyValuePair<Device, SynchronizationResult>>>)(result => result)));
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed", nameof(SynchronizeMultiDeviceUserDataCommandHandler));
        }

        return listOfSynchronizationResults;
    }

    private async Task<IReadOnlyList<KeyValuePair<Device, SynchronizationResult>>> SynchronizeUserDataAsync(MultiDeviceUserSynchronizationAction action,
        SynchronizationData synchronizationData,
        CancellationToken cancellationToken)
    {
        try
        {
            // A PasscodeAndData action passes both checks, so it logs both lines.
            if (IsADataSync(action))
            {
                _logger.LogInformation("Updating user data for login ID {LoginId} in panel {Panel}.", action.UserData.Id, action.Device.Name);
            }

            if (IsPasscodeSync(action))
            {
                _logger.LogInformation("Updating passcode for login ID {LoginId} in panel {Panel}.", action.UserData.Id, action.Device.Name);
            }

            // The provider's response carries the panel's new sync ID, which the cache update
            // below needs.
            var response = await _deviceProvider.UpdateUserAsync(action.Device, action.UserData, cancellationToken);
            // A null response is treated as an unresponsive panel, and the cache is left
            // untouched. The failure results then carry a DeviceNotRespondingException.
            if (response is null)
            {
                return ErrorResults(action);
            }

            // Update local version
            UpdateCacheInformation(synchronizationData.PanelsCurrentData, response, action);

            // Register results, each result is a register rerpesentation of the operation
            List<KeyValuePair<Device, SynchronizationResult>>
                results = new List<KeyValuePair<Device, SynchronizationResult>>();

            // The results mirror the action type: PasscodeAndData yields two Success entries for
            // the same device, UpdateUser and UpdatePasscode, while Data or Passcode yields one.
            if (IsADataSync(action))
            {
                results.Add(new KeyValuePair<Device, SynchronizationResult>(action.Device,
                    SynchronizationResult.Success(SynchronizationAction.UpdateUser, action.DeviceAssignment)));
            }
            if (IsPasscodeSync(action))
            {
                results.Add(new KeyValuePair<Device, SynchronizationResult>(action.Device,
                    SynchronizationResult.Success(SynchronizationAction.UpdatePasscode, action.DeviceAssignment)));
            }

            return results;
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "{Handler} failed", nameof(SynchronizeMultiDeviceUserDataCommandHandler));
            // Any failure from the provider or from the cache update is turned into Failed results
            // for the same action kinds, so the caller still gets an entry per operation.
            return ErrorResults(action, exception);
        }
    }


    /// <summary>
    /// True for Data and PasscodeAndData. An action type matching neither helper produces no log
    /// lines, no results and no cached field changes.
    /// </summary>
    private static bool IsADataSync(MultiDeviceUserSynchronizationAction action)
    {
        return action.ActionType.Equals(MultiDeviceUserSynchronizationActionType.PasscodeAndData) || action.ActionType.Equals(MultiDeviceUserSynchronizationActionType.Data);
    }
    private static bool IsPasscodeSync(MultiDeviceUserSynchronizationAction action)
    {
        return action.ActionType.Equals(MultiDeviceUserSynchronizationActionType.PasscodeAndData) || action.ActionType.Equals(MultiDeviceUserSynchronizationActionType.Passcode);
    }

    /// <summary>
    /// Uses the same branching as the success path, so each requested operation gets exactly one
    /// Failed entry. The error type is always PanelError, and a missing exception is replaced by a
    /// DeviceNotRespondingException.
    /// </summary>
    private static List<KeyValuePair<Device, SynchronizationResult>> ErrorResults(MultiDeviceUserSynchronizationAction action, Exception? exception = null)
    {
        List<KeyValuePair<Device, SynchronizationResult>> results = new List<KeyValuePair<Device, SynchronizationResult>>();
        if (exception is null)
        {
            exception = new DeviceNotRespondingException();
        }

        if (IsADataSync(action))
        {
            results.Add(new KeyValuePair<Device, SynchronizationResult>(action.Device,
                SynchronizationResult.Failed(SynchronizationAction.UpdateUser, SynchronizationErrorType.PanelError, exception, action.DeviceAssignment)));
        }
        if (IsPasscodeSync(action))
        {
            results.Add(new KeyValuePair<Device, SynchronizationResult>(action.Device,
                SynchronizationResult.Failed(SynchronizationAction.UpdatePasscode, SynchronizationErrorType.PanelError, exception, action.DeviceAssignment)));
        }

        return results;
    }

    /// <summary>
    /// Mutates the DeviceData objects held by the read-only dictionary, so later lookups within the
    /// same request see the panel's new state. The indexer throws KeyNotFoundException if the
    /// device is absent; the caller's catch then reports failure.
    /// </summary>
    private static void UpdateCacheInformation(IReadOnlyDictionary<Device, DeviceData> panelsCurrentData, MapUserModelSyncIDModel response, MultiDeviceUserSynchronizationAction action)
    {
        // Update cache information
        panelsCurrentData[action.Device].UserData.UserModelSyncID = response.UserModelSyncID;

        // A null Users collection or an unknown Id both yield null. The method then returns, and
        // the user is not added to the cache.
        var previous = panelsCurrentData[action.Device].UserData.Users?.GetValueOrDefault(action.UserData.Id);
        if (previous is null)
        {
            return;
        }

        // Only the fields covered by the action are copied, so a Passcode-only action leaves the
        // cached name, validity period, type and access model as they were.
        if (IsPasscodeSync(action))
        {
            previous.Passcode = action.UserData.Passcode;
        }

        if (IsADataSync(action))
        {
            previous.FirstName = action.UserData.FirstName;
            previous.LastName = action.UserData.LastName;
            previous.ActiveFrom = action.UserData.ActiveFrom;
            previous.ActiveUntil = action.UserData.ActiveUntil;

            previous.UserType = (MapUserType)action.UserData.UserType;
            previous.AccessModel = action.UserData.AccessModel;
        }
    }
}
