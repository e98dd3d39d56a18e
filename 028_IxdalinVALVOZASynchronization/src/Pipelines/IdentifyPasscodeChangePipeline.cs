/*
 * Wraps one mediator command in the logged, timed pipeline flow: the data of one synchronization
 * process and the data of its whole device group are packed into an IdentifyPasscodeChangeCommand
 * and sent, and only Unit comes back.
 */
using Ixdalin.VALVOZA.Synchronization.Commands;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Pipelines;

internal sealed class IdentifyPasscodeChangePipeline : PipelineBase<(SynchronizationData processData, IReadOnlyList<SynchronizationData> deviceGroupData), Unit>, IIdentifyPasscodeChangePipeline
{
    private readonly IMediator _mediator;

    public IdentifyPasscodeChangePipeline(ILogger<IdentifyPasscodeChangePipeline> logger, IMediator mediator)
        : base(logger)
    {
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    protected override async Task<Unit> ProcessStepsAsync((SynchronizationData processData, IReadOnlyList<SynchronizationData> deviceGroupData) synchronizationData, CancellationToken cancellationToken)
    {
        IdentifyPasscodeChangeCommand identifyPasscodeChangeCommand = new IdentifyPasscodeChangeCommand(synchronizationData.processData, synchronizationData.deviceGroupData);
        // The handler's response is discarded. Any exception it throws passes up through
        // ExecuteAsync, so the finish log line is not written.
        await _mediator.Send(identifyPasscodeChangeCommand, cancellationToken);
        return Unit.Value;
    }
}
