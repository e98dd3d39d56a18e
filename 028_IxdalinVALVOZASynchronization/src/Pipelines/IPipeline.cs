/*
 * Generic contract that runs a command asynchronously and returns a TReturn result.
 */
namespace Ixdalin.VALVOZA.Synchronization.Pipelines;

internal interface IPipeline<TCommand, TReturn>
{
    Task<TReturn> ExecuteAsync(TCommand command, CancellationToken cancellationToken);
}
