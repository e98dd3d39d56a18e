namespace Ixdalin.VALVOZA.Application.Synchronization.Services;

using Ixdalin.VALVOZA.Models.Synchronization;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Interface for synchronization context builder.
/// </summary>
internal interface ISynchronizationContextBuilder
{
    /// <summary>
    /// Builds the synchronization context.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The instance of <see cref="SynchronizationContext" />.</returns>
    Task<SynchronizationContext> BuildAsync(CancellationToken cancellationToken);
}
