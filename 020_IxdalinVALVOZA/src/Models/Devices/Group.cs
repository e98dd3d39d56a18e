using Ixdalin.VALVOZA.Common.Enums;
using Ixdalin.VALVOZA.Models.Devices;
using System.Diagnostics;

namespace Ixdalin.VALVOZA.Models.Devices;

/// <summary>
/// Group model
/// </summary>
[DebuggerDisplay($"{nameof(DeviceGroupID)} = {{{nameof(DeviceGroupID)}}}, {{{nameof(Name)}}}, {{{nameof(SyncStatusID)}}}, IsChecked = {{{nameof(IsChecked)}}}")]
public sealed class Group : Tree
{
    /// <summary>
    /// GetTree never sets OK itself. A group with no Error or NotSynchronized children keeps this
    /// starting value unless another value was assigned.
    /// </summary>
    public Group()
    {
        SyncStatusID = SyncStatus.Success;
    }

    /// <summary>
    /// Unique identification
    /// </summary>
    public Guid? DeviceGroupID { get; set; }

    /// <summary>
    /// name of the group
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// The order in which the groups are displayed on the tree
    /// </summary>
    public int? Order { get; set; }

    /// <summary>
    /// Id of a parent group in which is the group
    /// </summary>
    public Guid? ParentDeviceGroupID { get; set; }

    /// <summary>
    /// Current state of group syncrhonization
    /// </summary>
    public SyncStatus SyncStatusID { get; set; }

    /// <summary>
    /// Concurrency token
    /// </summary>
    public byte[]? ConcurrencyToken { get; set; }

}
