namespace Ixdalin.VALVOZA.Application.Synchronization.Pipelines;

using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// A pipeline takes one command and produces one result asynchronously; the type parameters fix
/// both per pipeline.
/// </summary>
internal interface IPipeline<TCommand, TReturn>
{
    /// <summary>
    /// Executes the pipeline.
    /// </summary>
    /// <param name="command">The command object.</param>
    /// <param name="cancellationToken">The cancellation token to use.</param>
    Task<TReturn> ExecuteAsync(TCommand command, CancellationToken cancellationToken);
}
