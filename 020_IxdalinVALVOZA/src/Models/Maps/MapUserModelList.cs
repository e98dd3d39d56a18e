namespace Ixdalin.VALVOZA.Models.Maps;

/// <summary>
/// This model is used as a data transfer object to send new user models to the device.
/// It is part of the interface of the RCP service SetUserDataModelList.
/// </summary>
internal sealed record MapUserModelList()
{
    /// <summary>
    /// Gets or sets the synchronization identifier of the users.
    /// It shall be the same value as SynchronizationId of <see cref="MapMultiDeviceUserRange"/>.
    /// </summary>
    public long UserModelSyncID { get; set; }

    /// <summary>
    /// Gets or sets the users to be sent to the device. Key must be IdentString of <see cref="MapUserModelListModel"/>. Same model as in device.
    /// </summary>
    public Dictionary<string, MapUserModelListModel> Users { get; set; } = null!;
}
