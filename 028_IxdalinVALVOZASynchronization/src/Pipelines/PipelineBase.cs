/*
 * Gives every pipeline the same entry point. ExecuteAsync logs a start message with the concrete
 * type name, times the subclass's ProcessStepsAsync with a Stopwatch, then logs the elapsed time
 * and returns the result.
 */
using System.Diagnostics;

namespace Ixdalin.VALVOZA.Synchronization.Pipelines;

internal abstract class PipelineBase<TCommand, TReturn> : IPipeline<TCommand, TReturn>
{
    protected readonly ILogger _logger;

    protected PipelineBase(ILogger logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    protected abstract Task<TReturn> ProcessStepsAsync(TCommand command, CancellationToken cancellationToken);

    public async Task<TReturn> ExecuteAsync(TCommand command, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Started {Pipeline}.", GetType().Name);

        Stopwatch watch = Stopwatch.StartNew();

        // If this throws, the exception escapes ExecuteAsync and no finish message or duration is
        // logged.
        var result = await ProcessStepsAsync(command, cancellationToken);

        watch.Stop();

        _logger.LogInformation("Finished {Pipeline}. Duration: {Time}.", GetType().Name, watch.Elapsed);

        return result;
    }
}
