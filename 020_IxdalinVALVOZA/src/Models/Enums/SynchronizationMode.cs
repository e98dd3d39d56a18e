namespace Ixdalin.VALVOZA.Models.Enums;


/// <summary>
/// Enumeration with the synchronization mode. This will determine how to behave with high loaded data.
/// </summary>
public enum SynchronizationMode
{
    /// <summary>
    /// Automatic synchronization. Not allow synchronization cancellation.
    /// </summary>
    Automatic = 0,

    /// <summary>
    /// Synchronization on demand, which is high priority event. Cancel on demand each time there is a new on demand request.
    /// </summary>
    OnDemand = 1
}
