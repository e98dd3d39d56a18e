/*
 * Gathers the data a synchronization run works from by sending two mediator queries and packing
 * their results into a SynchronizationValvozaData. The device groups query runs first. The persons
 * query runs second and receives the context, which supplies its page size.
 */
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;
using Ixdalin.VALVOZA.Synchronization.Queries;
using System.Collections.Immutable;

namespace Ixdalin.VALVOZA.Synchronization.Pipelines;

internal sealed class ObtainValvozaDataPipeline : PipelineBase<SynchronizationContext, SynchronizationValvozaData>, IObtainValvozaDataPipeline
{
    private readonly IMediator _mediator;

    public ObtainValvozaDataPipeline(ILogger<ObtainValvozaDataPipeline> logger, IMediator mediator)
        : base(logger)
    {
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    protected override async Task<SynchronizationValvozaData> ProcessStepsAsync(SynchronizationContext context, CancellationToken cancellationToken)
    {
        // This is awaited before the persons query is sent, so the two reads run one after the
        // other rather than in parallel.
        var deviceGroupsAndDevices = await _mediator.Send(new GetAllDeviceGroupsAndDevicesQuery(), cancellationToken);

        return new SynchronizationValvozaData
        (
            await _mediator.Send(new GetAllPersonsAndDeviceAssignmentsQuery(context), cancellationToken),
            deviceGroupsAndDevices
        );
    }
}
