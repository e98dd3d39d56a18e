namespace Ixdalin.VALVOZA.Models.SynchronizationConfig;

/// <summary>
/// Synchronization Configuration Model used for get/put operation.
/// </summary>
public sealed record SynchronizationConfigurationModel
{
    /// <summary>
    /// Gets/Sets the SynchronizationInterval of new Config.
    /// </summary>
    public uint SynchronizationInterval { get; init; }

    /// <summary>
    /// Gets or sets the value of the Maximum time a device may take to respond to MAP commands.
    /// </summary>
    public uint DeviceMaxResponseTime { get; init; }

    /// <summary>
    /// Gets or sets the ConcurrencyToken of current Config. This value should not be changed outside this class, 
    /// Required to avoid concurrency clash.
    /// </summary>
    public byte[] ConcurrencyToken { get; init; } = default!;
}
