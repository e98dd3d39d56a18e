using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.SmartKeyProfileAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.Exceptions.SmartKeyProfiles;
using Xunit;

namespace Ixdalin.VALVOZA.Domain.Tests;

public sealed class DeviceRulesTests
{
    [Fact]
    public void DeviceNeedsStrongCredentialsAndAValidAddress()
    {
        Assert.Throws<DeviceBadPasswordException>(() => NewDevice("installer", "weakpassword"));
        Assert.Throws<DeviceBadUsernameException>(() => NewDevice("short", "Secret#Pass123"));
        Assert.Throws<DeviceBadIpAddressException>(() => new DeviceNetworkAddress("0.0.0.0", "panel", 443));
        Assert.Throws<DeviceBadProductIdException>(() => new DeviceProductId("12345"));

        var device = NewDevice("installer", "Secret#Pass123");
        Assert.True(device.Secure);
        Assert.Equal(DeviceSynchronizationStatus.Pending, device.SynchronizationStatus);
    }

    [Fact]
    public void AssignmentTargetsADeviceOrAGroupAccordingToItsType()
    {
        var person = new Person(true, null, null, new PersonName("Smith"), null, null, null, PersonLanguage.EN, []);
        var device = NewDevice("installer", "Secret#Pass123");
        var group = new DeviceGroup("Floor 1", 1);

        Assert.Throws<DeviceAssignmentWrongAssignmentToGroupAssignmentException>(() => new DeviceAssignment(person, device, group, DeviceAssignmentType.GroupAssignment));
        Assert.Throws<DeviceAssignmentRequiredDeviceMissingException>(() => new DeviceAssignment(person, null, null, DeviceAssignmentType.SpecificDeviceAssignment));
        Assert.Throws<DeviceAssignmentRequiredPersonMissingException>(() => new DeviceAssignment(null, null, group, DeviceAssignmentType.GroupAssignment));

        var assignment = new DeviceAssignment(person, device, null, DeviceAssignmentType.SpecificDeviceAssignment);
        assignment.ChangeToGroupAssignment(group);
        Assert.Equal((DeviceAssignmentType.GroupAssignment, (Device)null), (assignment.AssignmentType, assignment.Device));
    }

    [Fact]
    public void GroupsAndProfilesNeedAName()
    {
        Assert.Throws<DeviceGroupBadNameException>(() => new DeviceGroup("", 1));
        Assert.Throws<DeviceGroupBadNameException>(() => new DeviceGroup("Floor 1", 1).Update(null, 2, null));
        Assert.Throws<SmartKeyProfileBadNameException>(() => new SmartKeyProfile(""));
    }

    private static Device NewDevice(string username, string password)
        => new("Panel 1", "Entrance", 1, "AB12CD34", username, password, null,
            new DeviceNetworkAddress("10.0.0.1", "panel.local", 443), new DeviceProductId("12345.12345678901"),
            DeviceSynchronizationStatus.Pending, new List<DeviceAssignment>());
}
