/*
 * Pushes configured multi-device user ranges to panels as a MediatR request handler and reports a
 * per-device outcome. The determiner compares each panel's current data with the configured ranges
 * and yields set-range actions. Each action is sent to the device provider concurrently. When a
 * call succeeds, the shared PanelsCurrentData entry for that device is updated. Per-device results
 * are merged into a read-only dictionary keyed by device. Exceptions are logged or turned into
 * Failed results, so callers get a response rather than an exception for anything past the
 * null-request check.
 */
using Ixdalin.VALVOZA.Application.Synchronization.Determiners;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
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

namespace Ixdalin.VALVOZA.Application.Synchronization.Commands;

internal sealed class SynchronizeMultiDeviceUserRangesCommandHandler : IRequestHandler<SynchronizeMultiDeviceUserRangesCommand, SynchronizationMediatorResponse>
{
    private readonly ILogger<SynchronizeMultiDeviceUserRangesCommandHandler> _logger;
    private readonly IDeviceProvider _deviceProvider;
    private readonly ISynchronizationSetMultiDeviceUserRangeActionDeterminer _determiner;

    public SynchronizeMultiDeviceUserRangesCommandHandler(ILogger<SynchronizeMultiDeviceUserRangesCommandHandler> logger,
                                                          IDeviceProvider deviceProvider,
                                                          ISynchronizationSetMultiDeviceUserRangeActionDeterminer determiner)
    {
        // These null checks make a missing dependency fail when the handler is built, not partway
        // through a synchronization.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _determiner = determiner ?? throw new ArgumentNullException(nameof(determiner));
    }

    public async Task<SynchronizationMediatorResponse> Handle(SynchronizeMultiDeviceUserRangesCommand request, CancellationToken cancellationToken)
    {
        if (request is null)
        {
            throw new ArgumentNullException(nameof(request));
        }

        _logger.LogInformation("Called Handle for {Handler}", nameof(SynchronizeMultiDeviceUserRangesCommandHandler));
        var result = new Dictionary<Device, List<SynchronizationResult>>();

        // With no ranges configured there is nothing to compare against, so an empty response is
        // returned instead of a failure.
        if (request.SynchronizationData.Context.MultiUserRanges is null)
        {
            _logger.LogInformation("Multi device user ranges are not configured. The multi device user ranges cannot be synchronized.");
            return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(result.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
        }

        try
        {
            // The determiner decides which devices need new ranges from the panels' current data
            // and the configured ranges.
            var setRangeActions = _determiner.DetermineActions(request.SynchronizationData.PanelsCurrentData, request.SynchronizationData.Context.MultiUserRanges?.ToList() ?? new List<Domain.Models.MultiUserRange>());

            var tuple = await SynchronizeMultiDeviceUserRangesWithPanels(setRangeActions, request.SynchronizationData, cancellationToken);
            // The same device can come back from more than one action, so results are appended to
            // an existing entry. For example, a Success and then a Failed for device A leave A
            // mapped to both.
            foreach (var res in tuple)
            {
                if (result.ContainsKey(res.Key))
                {
                    result[res.Key].AddRange(res.Value);
                }
                else
                {
                    result.Add(res.Key, res.Value);
                }
            }
        }
        catch (Exception ex)
        {
            // If the determiner throws, the error is only logged, and the response still holds
            // whatever results were merged before the failure.
            _logger.LogError(ex, "{Handler} failed", nameof(SynchronizeMultiDeviceUserRangesCommandHandler));
        }

        return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(result.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
    }

    private async Task<IReadOnlyList<KeyValuePair<Device, List<SynchronizationResult>>>> SynchronizeMultiDeviceUserRangesWithPanels(
        IReadOnlyList<SetMultiDeviceUserRangeAction> setRangeActions,
        SynchronizationData synchronizationData,
        CancellationToken cancellationToken)
    {
        var listOfSynchronizationResults = new List<KeyValuePair<Device, List<SynchronizationResult>>>();

        try
        {
            var synchronizationTasks = new List<Task<KeyValuePair<Device, List<SynchronizationResult>>>>();

            foreach (var setRangeAction in setRangeActions)
            {
                // Each call starts its device update right away, before anything is awaited, so
                // all devices are updated concurrently.
                synchronizationTasks.Add(SynchronizeMultiDeviceUserRange(setRangeAction, synchronizationData, cancellationToken));
            }

            var synchronizationAllTasksTask = Task.WhenAll(synchronizationTasks);

            // If the combined task faults, none of the batch's results are added, and the caller
            // receives an empty list.
            var tasks = await synchronizationAllTasksTask;
            listOfSynchronizationResults.AddRange(tasks);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "{Handler} failed.", nameof(SynchronizeMultiDeviceUserRangesCommandHandler));
        }

        return listOfSynchronizationResults;
    }

    private async Task<KeyValuePair<Device, List<SynchronizationResult>>> SynchronizeMultiDeviceUserRange(
        SetMultiDeviceUserRangeAction setRangeAction,
        SynchronizationData synchronizationData,
        CancellationToken cancellationToken)
    {
        try
        {
            await _deviceProvider.UpdateMultiDeviceUserRangesAsync(setRangeAction.DeviceToSetRange, setRangeAction.Ranges, setRangeAction.MultiDeviceUserRangeSyncID, cancellationToken);

            // Current data is changed only after the device call returns. The stored sync ID is
            // one past the action's, so an action with ID 7 leaves 8.
            synchronizationData.PanelsCurrentData[setRangeAction.DeviceToSetRange].RangeData.MultiDeviceUserRangeSyncID = setRangeAction.MultiDeviceUserRangeSyncID + 1L;
            // Each range becomes an entry from its initial to its final value, so a range 100–199
            // becomes 100 → 199. A repeated initial value makes ToDictionary throw, and that ends
            // in the catch below.
            synchronizationData.PanelsCurrentData[setRangeAction.DeviceToSetRange].RangeData.UserIds = setRangeAction.Ranges.ToDictionary(x => x.InitialValue, x => x.FinalValue);

            return new KeyValuePair<Device, List<SynchronizationResult>>(setRangeAction.DeviceToSetRange, new List<SynchronizationResult>() { SynchronizationResult.Success(SynchronizationAction.UpdateMultiDeviceUserRangesAttributeEventHasOccurred) });
        }
        catch (Exception ex)
        {
            // Every exception here, cancellation included, becomes a CommunicationError result for
            // this device. It is not rethrown, so the other concurrent updates still complete.
            return new KeyValuePair<Device, List<SynchronizationResult>>(setRangeAction.DeviceToSetRange, new List<SynchronizationResult>() { SynchronizationResult.Failed(SynchronizationAction.UpdateMultiDeviceUserRangesAttributeEventHasOccurred, SynchronizationErrorType.CommunicationError, ex) });
        }
    }
}
