using System.Collections.Immutable;
using System.Collections.ObjectModel;
using Ixdalin.VALVOZA.Domain.AggregatesModel.AccessProfileAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Models;
using Ixdalin.VALVOZA.Synchronization.Determiners;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonToSyncAggregate;
using Ixdalin.VALVOZA.Domain.Events.Synchronization;
using Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;

namespace Ixdalin.VALVOZA.Synchronization.Models.Synchronization;

/// <summary>
/// What a panel holds now: its multi-device user range and the user list (with its sync id).
/// </summary>
public sealed record DeviceData(MapMultiDeviceUserRange RangeData, MapUserModelList UserData)
{
    public MapMultiDeviceUserRange RangeData { get; } = RangeData ?? throw new ArgumentNullException(nameof(RangeData));

    public MapUserModelList UserData { get; } = UserData ?? throw new ArgumentNullException(nameof(UserData));
}

/// <summary>
/// A device to synchronize, with the device assignment that puts the person on it.
/// </summary>
public sealed record DeviceToSynchronize(Device Device, DeviceAssignment DeviceAssignment);

/// <summary>
/// Creates a user on a device.
/// </summary>
public sealed record CreateUserAction(Device DeviceToBeCreatedIn, MapUserModelPost CreateUserModel);

/// <summary>
/// Deletes a user from a device; the device assignment id, when known, is the one to remove from the database.
/// </summary>
public sealed record DeleteUserAction(Device DeviceToDeleteFrom, MapDeleteUserModel DeleteUserModel, Guid? DeviceAssignmentId);

/// <summary>
/// Changes a person's passcode.
/// </summary>
public sealed record PasscodeChangeAction(string? NewPasscode);

/// <summary>
/// A device assignment flattened to login id, device, assignment and deletion flag.
/// </summary>
public sealed record FlattenedDeviceAssignment(string? LoginID, Guid DeviceId, Guid DeviceAssignmentId, bool IsDeleted);

/// <summary>
/// Answer of an on-demand synchronization: started now, or how long until it can start.
/// </summary>
public sealed record SyncOnDemandModel
{
    public SyncOnDemandModel(bool isStarted, TimeSpan? waitingTimeToStart = null)
    {
        IsStarted = isStarted;
        WaitingTimeToStart = waitingTimeToStart;
    }

    public bool IsStarted { get; }

    public TimeSpan? WaitingTimeToStart { get; }
}

/// <summary>
/// Results of a synchronization step per device.
/// </summary>
public sealed record SynchronizationMediatorResponse(IReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>> SynchronizationResults)
{
    public static SynchronizationMediatorResponse Empty { get; } =
        new(new ReadOnlyDictionary<Device, IReadOnlyList<SynchronizationResult>>(new Dictionary<Device, IReadOnlyList<SynchronizationResult>>()));
}

/// <summary>
/// Results of synchronizing persons to AMS, per AMS person.
/// </summary>
public sealed record SynchronizationPersonResponse(IReadOnlyDictionary<AcePersonId, IReadOnlyList<SynchronizationResult>> SynchronizationResults);

/// <summary>
/// Settings and reference data of one synchronization run.
/// </summary>
public sealed record SynchronizationContext
{
    /// <summary>Seconds a device may take to answer.</summary>
    public uint DeviceMaxResponseTime { get; init; }

    /// <summary>Devices per batch (at least 1).</summary>
    public ushort BatchDeviceQuantity { get; init; } = 1;

    public int PageSizeInGettingPersons { get; init; }

    /// <summary>The configured multi-device user ranges; null when none is configured.</summary>
    public IReadOnlyList<MultiUserRange>? MultiUserRanges { get; init; }

    public IReadOnlyList<AccessProfile> AccessProfiles { get; init; } = [];

    public IReadOnlyList<SmartKeyProfile> SmartKeyProfiles { get; init; } = [];
}

/// <summary>
/// The database side of a run: persons with their device assignments, and device groups with their devices.
/// </summary>
public sealed record SynchronizationValvozaData(
    IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> DeviceAssignments,
    IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> DevicesOfDeviceGroups);

/// <summary>
/// Everything one batch works on: the run's context, the database data and what each panel of the batch holds now.
/// </summary>
public sealed record SynchronizationData(
    SynchronizationContext Context,
    IReadOnlyDictionary<Person, IReadOnlyList<DeviceAssignment>> DeviceAssignments,
    IReadOnlyDictionary<DeviceGroup, IReadOnlyList<Device>> DevicesOfDeviceGroups,
    IReadOnlyDictionary<Device, DeviceData> PanelsCurrentData);

/// <summary>
/// Sends a multi-device user's data and/or passcode to one device.
/// </summary>
internal sealed record MultiDeviceUserSynchronizationAction(
    Device Device,
    MapUserModelPost UserData,
    DeviceAssignment DeviceAssignment,
    MultiDeviceUserSynchronizationActionType ActionType);

/// <summary>
/// Whether a synchronization runs now.
/// </summary>
public sealed record SynchronizationStatus
{
    public SynchronizationProcessState Status { get; init; }
}
