using Ixdalin.VALVOZA.Common.Enums;
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.VALVOZA.Models.Devices;

/// <summary>
/// Device
/// </summary>
[System.Diagnostics.DebuggerDisplay($"{nameof(MapDeviceID)} = {{{nameof(MapDeviceID)}}}, {{{nameof(Name)}}}, {{{nameof(IsChecked)}}}, {{{nameof(SyncStatusID)}}}. {{{nameof(Ip)}}} : {{{nameof(UserName)}}} / {{{nameof(Password)}}}")]
public sealed class DeviceConfig : DeviceConnectionConfig
{
    /// <summary>
    /// device name
    /// </summary>
    [MaxLength(512)]
    public string? Name { get; set; }

    /// <summary>
    /// device description
    /// </summary>
    [MaxLength(512)]
    public string? Description { get; set; }

    /// <summary>
    /// serial number of the device
    /// </summary>
    [MaxLength(512)]
    public string SerialNumber { get; set; } = string.Empty;

    /// <summary>
    /// The order of device inside group, use by UI to sort device.
    /// </summary>
    public int? Order { get; set; }

    /// <summary>
    /// Group name, group that own device
    /// </summary>
    public string? DeviceGroupName { get; set; } = null;

    /// <summary>
    /// Id of group that own device
    /// for ungroup devices null
    /// </summary>
    public Guid? DeviceGroupID { get; set; } = null;

    /// <summary>
    /// Process with group model that own devices
    /// </summary>
    public Group? DeviceGroup { get; set; } = null;

    /// <summary>
    /// Date of creation
    /// </summary>
    public DateTime CreationDate { get; set; }

    /// <summary>
    /// Date of modification
    /// </summary>
    public DateTime? ModificationDate { get; set; }

    /// <summary>
    /// Current state of device syncrhonization
    /// </summary>
    public SyncStatus SyncStatusID { get; set; } = SyncStatus.Success;

    /// <summary>
    /// Secure communication channel was already set.
    /// </summary>
    public bool Secure { get; set; } = false;

    /// <summary>
    /// Concurrency token
    /// </summary>
    public byte[]? ConcurrencyToken { get; set; }
}
