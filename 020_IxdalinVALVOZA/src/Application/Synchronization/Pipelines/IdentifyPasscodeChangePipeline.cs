/*
 * Runs one synchronization step inside the shared pipeline wrapper, which adds start and finish
 * logging with timing. The step takes one VALVOZA record and a list of map records as a tuple and
 * passes both to the mediator as an IdentifyPasscodeChangeCommand. It returns Unit because the
 * step yields no data.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.VALVOZA.Application.Synchronization.Commands;
using Ixdalin.VALVOZA.Models.Synchronization;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Pipelines;

internal sealed class IdentifyPasscodeChangePipeline : PipelineBase<(SynchronizationData ValvozaData, IReadOnlyList<SynchronizationData> MapData), Unit>,
    IIdentifyPasscodeChangePipeline
{
    private readonly IMediator _mediator;

    public IdentifyPasscodeChangePipeline(ILogger<IdentifyPasscodeChangePipeline> logger, IMediator mediator) : base(logger)
    {
        _mediator = mediator ?? throw new ArgumentNullException(nameof(mediator));
    }

    protected override Task<Unit> ProcessStepsAsync((SynchronizationData ValvozaData, IReadOnlyList<SynchronizationData> MapData) synchronizationData, CancellationToken cancellationToken)
    {
        return _mediator.Send(new IdentifyPasscodeChangeCommand(synchronizationData.ValvozaData, synchronizationData.MapData), cancellationToken);
    }
}
