using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

namespace Ixdalin.VALVOZA.Synchronization.Services;

/// <summary>
/// Builds the set of devices and settings that one sync run works on.
/// </summary>
public interface ISynchronizationContextBuilder
{
    /// <summary>
    /// Creates synchronization context.
    /// </summary>
    /// <returns> SynchronizationContext containing list of devices to be synchronized using corresponding settings. </returns>
    Task<SynchronizationContext> BuildAsync(CancellationToken cancellationToken);
}
