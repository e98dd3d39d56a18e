namespace Ixdalin.VALVOZA.Domain.Models;

/// <summary>
/// Synchronization settings: the interval between automatic synchronizations in minutes and the
/// time a device has to answer in seconds.
/// </summary>
public sealed class SynchronizationConfiguration(uint synchronizationInterval, uint deviceMaxResponseTime)
{
    public uint SynchronizationInterval { get; } = synchronizationInterval;

    public uint DeviceMaxResponseTime { get; } = deviceMaxResponseTime;
}
