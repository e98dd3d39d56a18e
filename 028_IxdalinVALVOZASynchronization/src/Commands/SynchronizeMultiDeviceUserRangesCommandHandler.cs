/*
 * Pushes the configured multi-device user ranges to panels and reports one list of results per
 * device. The determiner turns the panels' current data and the configured ranges into set-range
 * actions. Each action is sent to its device through the device provider, all of them
 * concurrently. After a successful send, that device's entry in the shared PanelsCurrentData is
 * updated in place with the next sync ID and the new ranges. Results are merged per device into a
 * read-only response, and most failures end up as failed results or log entries rather than
 * exceptions.
 */
using System.Collections.ObjectModel;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.MAP5000.Integration.Providers;
using Ixdalin.VALVOZA.Synchronization.Determiners;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Synchronization.Commands;

internal sealed class SynchronizeMultiDeviceUserRangesCommandHandler : IRequestHandler<SynchronizeMultiDeviceUserRangesCommand,
    SynchronizationMediatorResponse>
{
    private readonly ILogger<SynchronizeMultiDeviceUserRangesCommandHandler> _logger;
    private readonly IDeviceProvider _deviceProvider;
    private readonly ISynchronizationSetMultiDeviceUserRangeActionDeterminer _determiner;
    public SynchronizeMultiDeviceUserRangesCommandHandler(ILogger<SynchronizeMultiDeviceUserRangesCommandHandler> logger,
        IDeviceProvider deviceProvider,
        ISynchronizationSetMultiDeviceUserRangeActionDeterminer determiner)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _deviceProvider = deviceProvider ?? throw new ArgumentNullException(nameof(deviceProvider));
        _determiner = determiner ?? throw new ArgumentNullException(nameof(determiner));
    }

    public async Task<SynchronizationMediatorResponse> Handle(SynchronizeMultiDeviceUserRangesCommand request,
        CancellationToken cancellationToken)
    {
        _logger.LogInformation("Called Handle for {Handler}", nameof(SynchronizeMultiDeviceUserRangesCommandHandler));

        ArgumentNullException.ThrowIfNull(request, nameof(request));

        // Collects results per device; it stays empty when nothing is configured, or when the
        // determiner throws before any merge.
        var response = new Dictionary<Device, List<SynchronizationResult>>();

        // With no ranges configured, neither the determiner nor any device is called, and an empty
        // response is returned.
        if (request.SynchronizationData.Context.MultiUserRanges == null)
        {
            _logger.LogInformation("Multi device user ranges are not configured. The multi device user ranges cannot be synchronized.");
            return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(
                response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
        }
        // Any exception here is logged, and whatever was merged so far is still returned below.
        try
        {
            var setSetMultiDeviceUserRangeActions = _determiner.DetermineActions(request.SynchronizationData.PanelsCurrentData, request.SynchronizationData.Context.MultiUserRanges?.ToList() ?? new List<Domain.Models.MultiUserRange>());
            var synchronizationResults = await SynchronizeMultiDeviceUserRangesWithPanels(setSetMultiDeviceUserRangeActions, request.SynchronizationData, cancellationToken);
            // A device can be the target of more than one action, so results for a repeated device
            // are appended to its existing list. For example, two actions for device A yield one
            // entry holding two results.
            foreach (var result in synchronizationResults)
            {
                if (response.TryGetValue(result.Key, out var synchronizationResult))
                {
                    synchronizationResult.AddRange(result.Value);
                }
                else
                {
                    response.Add(result.Key, result.Value);
                }
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed", nameof(SynchronizeMultiDeviceUserRangesCommandHandler));
        }

        return new SynchronizationMediatorResponse(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(
            response.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)x.Value)));
    }
    /// <summary>
    /// Returns one pair per action, in action order, because Task.WhenAll keeps the order of its
    /// tasks.
    /// </summary>
    private async Task<IReadOnlyList<KeyValuePair<Device, List<SynchronizationResult>>>> SynchronizeMultiDeviceUserRangesWithPanels(
        IReadOnlyList<Determiners.SetMultiDeviceUserRangeAction> setRangeActions,
        SynchronizationData synchronizationData,
        CancellationToken cancellationToken)
    {
        var listOfSynchronizationResults = new List<KeyValuePair<Device, List<SynchronizationResult>>>();
        try
        {
            // Every call is started before any is awaited, so the updates to different devices run
            // at the same time.
            var synchronizationTasks = new List<Task<KeyValuePair<Device, List<SynchronizationResult>>>>();
            foreach (var setRangeAction in setRangeActions)
            {
                synchronizationTasks.Add(SynchronizeMultiDeviceUserRange(setRangeAction, synchronizationData, cancellationToken));
            }

            // Each task catches its own exceptions, so this await rarely throws; if it does,
            // nothing is added and an empty list is returned.
            var synchronizationResults = await Task.WhenAll(synchronizationTasks);
            listOfSynchronizationResults.AddRange(synchronizationResults);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "{Handler} failed.", nameof(SynchronizeNewUsersCommandHandler));
        }

        return listOfSynchronizationResults;
    }

    private async Task<KeyValuePair<Device, List<SynchronizationResult>>> SynchronizeMultiDeviceUserRange(
        Determiners.SetMultiDeviceUserRangeAction setRangeAction,
        SynchronizationData synchronizationData,
        CancellationToken cancellationToken)
    {
        try
        {
            await _deviceProvider.UpdateMultiDeviceUserRangesAsync(setRangeAction.DeviceToSetRange,
                setRangeAction.Ranges,
                setRangeAction.MultiDeviceUserRangeSyncID, cancellationToken);
            // The cached panel data is updated only after the device call returns, so later steps
            // see the new state. The stored sync ID is one more than the ID sent, for example
            // sending 7 records 8.
            synchronizationData.PanelsCurrentData[setRangeAction.DeviceToSetRange].RangeData.MultiDeviceUserRangeSyncID = setRangeAction.MultiDeviceUserRangeSyncID + 1;
            // ToDictionary throws if two ranges share an InitialValue; the catch below then
            // reports this action as failed.
            synchronizationData.PanelsCurrentData[setRangeAction.DeviceToSetRange].RangeData.UserIds = setRangeAction.Ranges.ToDictionary(x => x.InitialValue, x => x.FinalValue);
            return new KeyValuePair<Device, List<SynchronizationResult>>(setRangeAction.DeviceToSetRange,
                new List<SynchronizationResult>()
                {
                    SynchronizationResult.Success(SynchronizationAction.UpdateMultiDeviceRange)
                });
        }
        catch (Exception e)
        {
            // Any exception, including one from the device call, becomes a failed result of type
            // ValvozaError for this device only, so the other devices' tasks still complete.
            return new KeyValuePair<Device, List<SynchronizationResult>>(setRangeAction.DeviceToSetRange,
                new List<SynchronizationResult>()
                {
                    SynchronizationResult.Failed(SynchronizationAction.UpdateMultiDeviceRange,
                        SynchronizationErrorType.ValvozaError, e)
                });
        }
    }
}
