namespace Ixdalin.VALVOZA.Models.Maps;

/// <summary>
/// This model contains the synchronization identifier of the user list that is maintained on the device.
/// It is part of the interface of the RCP service GetUserModelSyncID.
/// </summary>
internal sealed record MapUserModelSyncIDModel()
{
    /// <summary>
    /// Gets the synchronization identifier of the users.
    /// </summary>
    public long UserModelSyncID { get; init; }
}
