using Ixdalin.VALVOZA.Models.Devices;

namespace Ixdalin.VALVOZA.Models.SignalR;

/// <summary>
/// Result of one device's synchronization, pushed to the synchronization hub's clients.
/// </summary>
internal sealed record DeviceNotification : SyncNotification
{
    public DeviceConfig Device { get; init; } = null!;
}

/// <summary>
/// Result of one AMS person's synchronization, pushed to the synchronization hub's clients.
/// </summary>
internal sealed record AceNotification : SyncNotification
{
    public string AcePersonId { get; init; } = string.Empty;
}
