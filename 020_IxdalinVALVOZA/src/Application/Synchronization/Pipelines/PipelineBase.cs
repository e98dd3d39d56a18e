/*
 * Gives each synchronization pipeline the same wrapper. ExecuteAsync logs the derived class name,
 * times the subclass's ProcessStepsAsync with a stopwatch, logs the elapsed duration and returns
 * the result unchanged.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Ixdalin.VALVOZA.Application.Synchronization.Pipelines;

internal abstract class PipelineBase<TCommand, TReturn> : IPipeline<TCommand, TReturn>
{
    protected readonly ILogger _logger;

    protected PipelineBase(ILogger logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task<TReturn> ExecuteAsync(TCommand command, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Started {Pipeline}.", GetType().Name);

        Stopwatch watch = Stopwatch.StartNew();
        // An exception from the steps reaches the caller without the finish log being written,
        // since nothing catches it or runs a finally block here.
        TReturn result = await ProcessStepsAsync(command, cancellationToken);
        watch.Stop();
        _logger.LogInformation("Finished {Pipeline}. Duration: {Time}.", GetType().Name, watch.Elapsed);

        return result;
    }

    protected abstract Task<TReturn> ProcessStepsAsync(TCommand command, CancellationToken cancellationToken);
}
