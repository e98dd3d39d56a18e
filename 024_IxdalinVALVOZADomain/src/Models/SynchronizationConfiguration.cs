namespace Ixdalin.VALVOZA.Domain.Models;

/// <summary>
/// Synchronization settings: the interval between automatic synchronizations in minutes and the
/// time a device has to answer in seconds.
/// </summary>
public sealed class SynchronizationConfiguration(uint synchronizationInterval, uint deviceMaxResponseTime)
{
    /// <summary>
    /// Used until the settings are first saved: every 60 minutes, 30 seconds per device.
    /// </summary>
    public static SynchronizationConfiguration Default { get; } = new(60, 30);

    public uint SynchronizationInterval { get; } = synchronizationInterval;

    public uint DeviceMaxResponseTime { get; } = deviceMaxResponseTime;
}
