/*
 * Defines the closed set of device assignment kinds, a specific device or a group, with lookups by
 * name or id that throw when nothing matches.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;

public sealed class DeviceAssignmentType : Enumeration
{
    /// <summary>
    /// Names are lowercased from the field names, giving 'specificdeviceassignment' and
    /// 'groupassignment'.
    /// </summary>
    public static readonly DeviceAssignmentType                                    SpecificDeviceAssignment = new(1, nameof(SpecificDeviceAssignment).ToLowerInvariant());

    public static readonly DeviceAssignmentType                                    GroupAssignment = new(2, nameof(GroupAssignment).ToLowerInvariant());

    private DeviceAssignmentType() { }

    public DeviceAssignmentType(int id, string name)
        : base(id, name) { }

    public static IEnumerable<DeviceAssignmentType> List() 
    { 
        return new[] { SpecificDeviceAssignment, GroupAssignment }; 
    }

    /// <summary>
    /// Compares names ignoring case under the current culture, so 'GroupAssignment' finds the group
    /// entry. A null or unknown name falls through to the not-found exception. Names in List() must
    /// stay unique, because SingleOrDefault throws InvalidOperationException when two entries
    /// match.
    /// </summary>
    public static DeviceAssignmentType FromName(string name)
    {
        DeviceAssignmentType state = (from item in List()
                                      where string.Equals(item.Name, name, StringComparison.CurrentCultureIgnoreCase)
                                      select item).SingleOrDefault();
        if (state is not null)
        {
            return state;
        }

        throw new DeviceAssignmentTypeNotFoundException();
    }

    /// <summary>
    /// Looks up the id among the two entries: From(2) returns GroupAssignment, and From(3) throws.
    /// </summary>
    public static DeviceAssignmentType From(int id)
    {
        DeviceAssignmentType state = (from item in List()
                                      where item.Id == id
                                      select item).SingleOrDefault();
        if (state is not null)
        {
            return state;
        }

        throw new DeviceAssignmentTypeNotFoundException();
    }
}
