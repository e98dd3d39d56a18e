using System.Collections.ObjectModel;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;
using Ixdalin.VALVOZA.Synchronization.Commands;
using Ixdalin.VALVOZA.Synchronization.Models.Pipelines;
using Ixdalin.VALVOZA.Synchronization.Queries;

namespace Ixdalin.VALVOZA.Synchronization.Pipelines;

internal sealed class PrepareAndObtainSynchronizationDataPipeline(ILogger<PrepareAndObtainSynchronizationDataPipeline> logger, IMediator mediator)
    : PipelineBase<SyncExecutionData, PrepareAndObtainSynchronizationDataResponse>(logger), IPrepareAndObtainSynchronizationDataPipeline
{
    private readonly IMediator _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    /// <summary>
    /// Status and time first; then the panels' sync ids, then the ranges of the panels that answered, then their user lists.
    /// Panels that fail a step are left out of the later steps; their failures are returned as results.
    /// </summary>
    protected override async Task<PrepareAndObtainSynchronizationDataResponse> ProcessStepsAsync(SyncExecutionData command, CancellationToken cancellationToken)
    {
        var responses = new List<SynchronizationMediatorResponse>();

        await _mediator.Send(new UpdateDeviceStatusCommand(command.Devices), cancellationToken);
        var timeResults = await _mediator.Send(new UpdateDateTimeCommand(command.Devices), cancellationToken);
        responses.Add(ToResponse(timeResults.Where(x => !x.Value.Successful)));

        var syncIds = await _mediator.Send(new GetAllMap5000SyncIdsQuery(command.Devices, command.Context), cancellationToken);
        responses.Add(ToResponse(syncIds.Where(x => !x.Value.Item2.Successful || x.Value.Item1 is null).Select(x => KeyValuePair.Create(x.Key, x.Value.Item2))));
        var devicesAndSyncIds = syncIds.Where(x => x.Value.Item2.Successful && x.Value.Item1 is not null)
            .ToDictionary(x => x.Key, x => x.Value.Item1!);

        var ranges = await _mediator.Send(new GetAllMap5000MultiUsersRangesQuery(devicesAndSyncIds), cancellationToken);
        responses.Add(ToResponse(ranges.Where(x => !x.Value.Result.Successful).Select(x => KeyValuePair.Create(x.Key, x.Value.Result))));
        var devicesAndRanges = ranges.Where(x => x.Value.Result.Successful).ToDictionary(x => x.Key, x => x.Value.UserRanges);

        var panelsCurrentData = await _mediator.Send(
            new UpdatePanelDataCacheCommand(devicesAndSyncIds.Where(x => devicesAndRanges.ContainsKey(x.Key)).ToDictionary(x => x.Key, x => x.Value), devicesAndRanges, command.Context),
            cancellationToken);

        var synchronizationData = new SynchronizationData(command.Context, command.ValvozaData.DeviceAssignments, command.ValvozaData.DevicesOfDeviceGroups, panelsCurrentData);
        return new PrepareAndObtainSynchronizationDataResponse(synchronizationData, responses.Where(x => x.SynchronizationResults.Count > 0).ToList());
    }

    private static SynchronizationMediatorResponse ToResponse(IEnumerable<KeyValuePair<Device, SynchronizationResult>> results) =>
        new(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(results.ToDictionary(x => x.Key, x => (IReadOnlyList<SynchronizationResult>)[x.Value])));
}

internal sealed class SynchronizeMultiDeviceUsersPipeline(ILogger<SynchronizeMultiDeviceUsersPipeline> logger, IMediator mediator)
    : PipelineBase<SynchronizationData, IReadOnlyCollection<SynchronizationMediatorResponse>>(logger), ISynchronizeMultiDeviceUsersPipeline
{
    private readonly IMediator _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    /// <summary>
    /// Ranges first (users can only be placed inside them), then automatic device assignments for new panels,
    /// then new users, then users to delete (knowing the assignments just created).
    /// </summary>
    protected override async Task<IReadOnlyCollection<SynchronizationMediatorResponse>> ProcessStepsAsync(SynchronizationData command, CancellationToken cancellationToken)
    {
        var responses = new List<SynchronizationMediatorResponse>
        {
            await _mediator.Send(new SynchronizeMultiDeviceUserRangesCommand(command), cancellationToken)
        };
        var created = await _mediator.Send(new CreateAutomaticDeviceAssignmentsCommand(command.PanelsCurrentData), cancellationToken);
        responses.Add(await _mediator.Send(new SynchronizeNewUsersCommand(command), cancellationToken));
        responses.Add(await _mediator.Send(new SynchronizeDeleteUsersCommand(command, created ?? []), cancellationToken));
        return responses;
    }
}

internal sealed class SynchronizeLocalUsersPipeline(ILogger<SynchronizeLocalUsersPipeline> logger, IMediator mediator)
    : PipelineBase<SynchronizationData, IReadOnlyCollection<SynchronizationMediatorResponse>>(logger), ISynchronizeLocalUsersPipeline
{
    private readonly IMediator _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    protected override async Task<IReadOnlyCollection<SynchronizationMediatorResponse>> ProcessStepsAsync(SynchronizationData command, CancellationToken cancellationToken)
    {
        return
        [
            await _mediator.Send(new SynchronizeLocalUsersCommand(command), cancellationToken),
            await _mediator.Send(new SynchronizeDeleteLocalUsersCommand(command), cancellationToken)
        ];
    }
}

internal sealed class SynchronizeMultiDeviceUsersDataAndPasscodePipeline(ILogger<SynchronizeMultiDeviceUsersDataAndPasscodePipeline> logger, IMediator mediator)
    : PipelineBase<SynchronizationData, SynchronizationMediatorResponse>(logger), ISynchronizeMultiDeviceUsersDataAndPasscodePipeline
{
    private readonly IMediator _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));

    protected override Task<SynchronizationMediatorResponse> ProcessStepsAsync(SynchronizationData command, CancellationToken cancellationToken) =>
        _mediator.Send(new SynchronizeMultiDeviceUserDataCommand(command), cancellationToken);
}
