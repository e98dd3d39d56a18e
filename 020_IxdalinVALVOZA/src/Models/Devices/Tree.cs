using Ixdalin.VALVOZA.Common.Enums;
using System.Collections.Generic;

namespace Ixdalin.VALVOZA.Models.Devices;

/// <summary>
/// A helping class that creates the tree with groups and devices
/// </summary>
public class Tree : Checkable
{
    /// <summary>
    /// Groups
    /// </summary>
    public List<Group> Groups { get; set; } = [];

    /// <summary>
    /// Devices
    /// </summary>
    public List<DeviceConfig> Devices { get; set; } = [];

    public Tree()
    {
    }

    /// <summary>
    /// Create tree with input groups and devices
    /// </summary>
    /// <param name="groups">All groups</param>
    /// <param name="devices">All devices</param>
    public Tree(List<Group> groups, List<DeviceConfig> devices)
    {
        // BuildTree replaces both assignments and also removes entries from the caller's lists as
        // it places them.
        Groups = groups;
        Devices = devices;

        BuildTree(groups, devices);
    }

    /// <summary>
    /// Get sorted tree with input groups and devices
    /// </summary>
    /// <param name="groups">All groups</param>
    /// <param name="devices">All devices</param>
    public void BuildTree(List<Group> groups, List<DeviceConfig> devices)
    {
        // GetTree removes every placed group and grouped device from the input lists. Afterwards
        // devices holds only those not placed under any reached group.
        Groups = GetTree(groups, devices, null);

        Devices = devices.OrderBy(d => d.Order).ToList();

        // Leftover devices, including ones whose group was never reached, become root devices with
        // their group link cleared.
        Devices.ForEach(d =>
        {
            d.DeviceGroupID = null;
            d.DeviceGroupName = null;
            d.DeviceGroup = null;
        });
    }

    /// <summary>
    /// Get tree with groups and subgroups (devices included)
    /// </summary>
    /// <param name="allGroups">all input groups</param>
    /// <param name="allDevices">all input devices</param>
    /// <param name="parentDeviceGroupID">Parent group ID</param>
    /// <returns></returns>
    private static List<Group> GetTree(List<Group> allGroups, List<DeviceConfig> allDevices, Guid? parentDeviceGroupID)
    {
        var whichGroups = new List<Group>();

        // A null parent selects the root groups. Siblings sort by Order, and a null Order sorts
        // first.
        foreach (var g in allGroups.Where(x => x.ParentDeviceGroupID == parentDeviceGroupID).OrderBy(d => d.Order))
        {
            // Children are built before the status check below, so their status is final before it
            // is passed up. For example, an Error device in a grandchild makes the child and then
            // the root Error.
            g.Groups = GetTree(allGroups, allDevices, g.DeviceGroupID);

            g.Devices = allDevices.Where(d => d.DeviceGroupID == g.DeviceGroupID).OrderBy(d => d.Order).ToList();
            // Removing placed devices leaves only unplaced ones for BuildTree's root list.
            allDevices.RemoveAll(d => d.DeviceGroupID == g.DeviceGroupID);

            // Error outranks NotSynchronized. With neither, the group keeps its current status.
            if (g.Groups.Exists(d => d.SyncStatusID == SyncStatus.Error) || g.Devices.Exists(d => d.SyncStatusID == SyncStatus.Error))
            {
                g.SyncStatusID = SyncStatus.Error;
            }
            else if (g.Groups.Exists(d => d.SyncStatusID == SyncStatus.Pending) || g.Devices.Exists(d => d.SyncStatusID == SyncStatus.Pending))
            {
                g.SyncStatusID = SyncStatus.Pending;
            }
            whichGroups.Add(g);
        }

        // Removal happens after the loop, not inside it. Groups whose parent is never reached stay
        // in the list and out of the tree.
        allGroups.RemoveAll(r => r.ParentDeviceGroupID == parentDeviceGroupID);

        return whichGroups;
    }

    /// <summary>
    /// Get all devices in tree
    /// </summary>
    /// <returns></returns>
    public List<DeviceConfig> GetAllDevices()
    {
        List<DeviceConfig> devices = [];

        devices.AddRange(Devices);
        // Root devices come first, then grouped devices.
        devices.AddRange(GetAllDevicesInGroups(Groups));

        return devices;
    }

    /// <summary>
    /// Get all devices that are under defined groups
    /// </summary>
    /// <param name="groups"></param>
    /// <returns></returns>
    public List<DeviceConfig> GetAllDevicesInGroups(List<Group> groups)
    {
        List<DeviceConfig> result = [];

        if (groups?.Count <= 0)
        {
            return result;
        }

        // Depth-first order: each group's own devices, then those of its subgroups.
        groups.ForEach(g =>
        {
            result.AddRange(g.Devices);
            result.AddRange(GetAllDevicesInGroups(g.Groups));
        });

        return result;
    }

    /// <summary>
    /// Get all groups in tree
    /// </summary>
    /// <returns></returns>
    public List<Group> GetAllGroups()
    {
        List<Group> allGroups = [];

        allGroups.AddRange(Groups);
        // Root groups come first, then for each root its children followed by their descendants.
        allGroups.AddRange(GetAllGroupsInGroups(Groups));

        return allGroups;
    }

    /// <summary>
    /// Get all subgroups that are under defined groups
    /// </summary>
    /// <param name="groups"></param>
    /// <returns></returns>
    public List<Group> GetAllGroupsInGroups(List<Group> groups)
    {
        List<Group> result = [];

        if (groups?.Count <= 0)
        {
            return result;
        }

        groups.ForEach(g =>
        {
            result.AddRange(g.Groups);
            result.AddRange(GetAllGroupsInGroups(g.Groups));
        });

        return result;
    }

    /// <summary>
    /// Get group from the tree, if not exist return null
    /// </summary>
    /// <param name="deviceGroupId"></param>
    /// <returns></returns>
    public Group? GetGroup(Guid deviceGroupId)
    {
        var group = Groups.Find(d => d.DeviceGroupID == deviceGroupId);

        // GetGroupInGroups only searches the children of the groups it receives, so the root level
        // is checked here first.
        return group is not null
            ? group
            : Groups.Count > 0
                ? GetGroupInGroups(Groups, deviceGroupId)
                : group;
    }

    /// <summary>
    /// Get group from groups, if not exist return null
    /// </summary>
    /// <param name="groups"></param>
    /// <param name="deviceGroupId"></param>
    /// <returns></returns>
    public Group? GetGroupInGroups(List<Group> groups, Guid deviceGroupId)
    {
        if (groups?.Count <= 0)
        {
            return null;
        }

        // The search goes one level at a time, so a shallower match is found before a deeper one.
        foreach (var group in groups)
        {
            var subGroup = group.Groups.Find(g => g.DeviceGroupID == deviceGroupId);
            if (subGroup is not null)
            {
                return subGroup;
            }
        }

        // This collects the next level down. The search returns null once a level has no children.
        var subgroups = groups.SelectMany(g => g.Groups).ToList();
        if (subgroups.Count <= 0)
        {
            return null;
        }

        return GetGroupInGroups(subgroups, deviceGroupId);
    }
}
