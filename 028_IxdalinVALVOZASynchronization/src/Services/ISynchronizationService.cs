namespace Ixdalin.VALVOZA.Synchronization.Services;

/// <summary>
/// Runs one sync for the devices and settings in the given context.
/// </summary>
public interface ISynchronizationService
{
    /// <summary>
    /// Synchronize data between central and devices referring to the context.
    /// </summary>
    Task SynchronizeAsync(Models.Synchronization.SynchronizationContext context, CancellationToken cancellationToken);
}
