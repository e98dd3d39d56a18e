/*
 * Describes a named device group with a numeric order and an optional parent group, and groups are
 * linked to each other through ParentDeviceGroup. Only the constructor and Update check the name.
 * The order and parent setters accept any value, including null for the parent.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
public sealed class DeviceGroup : Entity, IAggregateRoot
{
    private DeviceGroup() { }
    public DeviceGroup(string name, int order, DeviceGroup? parentDeviceGroup = null)
    {
        // IsNullOrEmpty lets a name made only of spaces, such as " ", pass. Order is taken as
        // given, negative values included.
        if (string.IsNullOrEmpty(name))
        {
            throw new DeviceGroupBadNameException("name cannot be null or empty.");
        }

        Name = name;
        Order = order;
        ParentDeviceGroup = parentDeviceGroup;
    }

    public string Name { get; private set; }
    public int Order { get; private set; }
    public DeviceGroup? ParentDeviceGroup { get; private set; }

    public void Update(string name, int order, DeviceGroup? parentDeviceGroup)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new DeviceGroupBadNameException("name cannot be null or empty.");
        }

        Name = name;
        Order = order;
        ParentDeviceGroup = parentDeviceGroup;
    }

    public void ChangeOrder(int order)
    {
        Order = order;
    }

    /// <summary>
    /// Sets order and parent in one step, and passing null removes the parent.
    /// </summary>
    public void UpdatePosition(int order, DeviceGroup? parentDeviceGroup)
    {
        Order = order;
        ParentDeviceGroup = parentDeviceGroup;
    }

    public void ChangeParentDeviceGroup(DeviceGroup? parentDeviceGroup)
    {
        ParentDeviceGroup = parentDeviceGroup;
    }
}
