/*
 * Defines four fixed device synchronization statuses with ids 1 to 4 and lowercase names, and
 * resolves a status from a name or id by searching List(), throwing
 * DeviceBadSychronizationStatusException when nothing matches.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;

public sealed class DeviceSynchronizationStatus : Enumeration
{
    /// <summary>
    /// nameof plus ToLowerInvariant makes this name "inprogress", so FromName matches that text but
    /// not "in progress".
    /// </summary>
    public static readonly DeviceSynchronizationStatus InProgress = new(1, $"{nameof(InProgress)}".ToLowerInvariant());
    public static readonly DeviceSynchronizationStatus Success = new(2, $"{nameof(Success)}".ToLowerInvariant());
    public static readonly DeviceSynchronizationStatus Error = new(3, $"{nameof(Error)}".ToLowerInvariant());
    public static readonly DeviceSynchronizationStatus Pending = new(4, $"{nameof(Pending)}".ToLowerInvariant());

    private DeviceSynchronizationStatus()
    {

    }

    public DeviceSynchronizationStatus(int id, string name) : base(id, name)
    {
    }

    /// <summary>
    /// Builds a new collection on each call. The lookups search only these four, so instances made
    /// through the public constructor are never returned.
    /// </summary>
    public static IEnumerable<DeviceSynchronizationStatus> List() =>
    [
        InProgress, Success, Error, Pending
    ];

    public static DeviceSynchronizationStatus FromName(string name)
    {
        // The comparison uses the current culture and ignores case, so "Success" and "SUCCESS"
        // both resolve to Success.
        var status = List().SingleOrDefault(e => string.Equals(e.Name, name, StringComparison.CurrentCultureIgnoreCase));
        if (status == null)
            throw new DeviceBadSychronizationStatusException($"Possible values for {nameof(DeviceSynchronizationStatus)}: {string.Join(",", List().Select(e => e.Name))}");        
        return status;
    }

    public static DeviceSynchronizationStatus From(int id)
    {
        var status = List().SingleOrDefault(e => e.Id == id);
        if (status == null)
            throw new DeviceBadSychronizationStatusException($"Possible values for {nameof(DeviceSynchronizationStatus)}: {string.Join(",", List().Select(e => e.Name))}");
        return status;
    }
}
