namespace Ixdalin.VALVOZA.Synchronization.Configuration;

/// <summary>
/// Options to configure synchronization services and operations.
/// </summary>
public sealed record SynchronizationOptions
{
    /// <summary>
    /// The cooldown period in minutes between each synchronization operation for the same device (if the last operation was due to inconsistent information).
    /// </summary>
    public int CooldownPeriodInMinutes { get; set; }
    
    /// <summary>
    /// The quantity of devices to synchronize at once within one batch. Must be greater than zero.
    /// </summary>
    public ushort BatchDeviceQuantity { get; set; }
    
    /// <summary>
    /// Defines the quantity of items to load per page when getting the person collection from MAP.
    /// </summary>
    public ushort PageSizeInGettingPersons { get; set; }
}
