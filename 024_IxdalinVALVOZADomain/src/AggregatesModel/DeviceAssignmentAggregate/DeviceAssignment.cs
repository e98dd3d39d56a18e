/*
 * Links a person to either one device or one device group, and the assignment type decides which
 * of the two may be set. The constructor rejects any mismatched or missing pairing. The change
 * methods switch the type and clear the other target in one step, so only one target is held at a
 * time. The Deleted flag is a reversible marker set by ChangeToDeleted and cleared by
 * RevertDeletion, and no other member here reads it.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate;
using Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;
using Ixdalin.VALVOZA.Domain.SeedWork;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
public sealed class DeviceAssignment : Entity, IAggregateRoot
{
    private DeviceAssignment() { }

    public DeviceAssignment(Person person, Device? device, DeviceGroup? deviceGroup, DeviceAssignmentType assignmentType)
    {
        // The type is checked first because every rule below compares against it, so a null type
        // throws ArgumentNullException before anything else is looked at.
        AssignmentType = assignmentType ?? throw new ArgumentNullException(nameof(assignmentType), "assignmentType cannot be null.");

        // The two mismatch checks run before the two missing checks. A group assignment given a
        // device and no group therefore reports the device error, not the missing group.
        if (assignmentType.Equals(DeviceAssignmentType.GroupAssignment) && device is not null)
        {
            throw new DeviceAssignmentWrongAssignmentToGroupAssignmentException("Group assignment cannot have a device assigned, only a device group can be assigned. Device should be null.");
        }

        if (assignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && deviceGroup is not null)
        {
            throw new DeviceAssignmentWrongAssignmentToDeviceAssignmentException("Specific device assignment cannot have a device group assigned, only a device can be assigned. Device group should be null.");
        }

        if (assignmentType.Equals(DeviceAssignmentType.GroupAssignment) && deviceGroup is null)
        {
            throw new DeviceAssignmentRequiredDeviceGroupMissingException("Group assignment cannot have a device group as null. Device group needs to be assigned.");
        }

        if (assignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && device is null)
        {
            throw new DeviceAssignmentRequiredDeviceMissingException("Specific device assignment cannot have a device as null. Device needs to be assigned.");
        }

        // Person is checked last, so a null person with a bad pairing raises the pairing exception
        // instead. For example, group type with a device set and a null person throws the group
        // assignment exception.
        Person = person ?? throw new DeviceAssignmentRequiredPersonMissingException();
        Device = device;
        DeviceGroup = deviceGroup;
    }

    public bool Deleted { get; private set; }
    public Person Person { get; private set; }
    public Device? Device { get; private set; }
    public DeviceGroup? DeviceGroup { get; private set; }
    public DeviceAssignmentType AssignmentType { get; private set; }

    /// <summary>
    /// The group, the type and the cleared Device are set together, which keeps the one-target rule
    /// that the constructor enforces.
    /// </summary>
    public void ChangeToGroupAssignment(DeviceGroup deviceGroup)
    {
        DeviceGroup = deviceGroup ?? throw new DeviceAssignmentBadDeviceGroupException();
        AssignmentType = DeviceAssignmentType.GroupAssignment;
        Device = null;
    }

    public void ChangeToGroupAssignment(DeviceGroup deviceGroup, DeviceAssignmentType assignmentType)
    {
        // When assignmentType is GroupAssignment, a null group throws here with a specific
        // message. For any other type, the null check on the next line throws instead. The given
        // type is stored as passed, and Device is cleared.
        if (assignmentType.Equals(DeviceAssignmentType.GroupAssignment) && deviceGroup is null)
        {
            throw new DeviceAssignmentBadDeviceGroupException("Group assignment cannot have a device group as null. Device group needs to be assigned.");
        }

        DeviceGroup = deviceGroup ?? throw new DeviceAssignmentBadDeviceGroupException("deviceGroup cannot be null.");
        AssignmentType = assignmentType;
        Device = null;
    }

    /// <summary>
    /// Only the flag changes, and person, device and group stay as they were, so RevertDeletion
    /// brings back the same assignment.
    /// </summary>
    public void ChangeToDeleted()
    {
        Deleted = true;
    }

    public void RevertDeletion()
    {
        Deleted = false;
    }

    public void ChangeToSpecificDeviceAssignment(Device device)
    {
        Device = device ?? throw new DeviceAssignmentBadDeviceException();
        AssignmentType = DeviceAssignmentType.SpecificDeviceAssignment;
        DeviceGroup = null;
    }

    /// <summary>
    /// This mirrors the group overload: a specific type with a null device throws the detailed
    /// message, any other type with a null device throws the bare one, and DeviceGroup is cleared.
    /// </summary>
    public void ChangeToSpecificDeviceAssignment(Device device, DeviceAssignmentType assignmentType)
    {
        if (assignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment) && device is null)
        {
            throw new DeviceAssignmentBadDeviceException("Specific device assignment cannot have a device as null. Device needs to be assigned.");
        }

        Device = device ?? throw new DeviceAssignmentBadDeviceException();
        AssignmentType = assignmentType;
        DeviceGroup = null;
    }

    /// <summary>
    /// The call is refused for group assignments, so a group assignment never holds a device. For a
    /// specific device assignment, it swaps the device in place without touching the type.
    /// </summary>
    public void UpdateDevice(Device device)
    {
        if (AssignmentType.Equals(DeviceAssignmentType.GroupAssignment))
        {
            throw new DeviceAssignmentWrongAssignmentToGroupAssignmentException("Cannot update the device because the current assignment type is a group assignment type.");
        }

        Device = device ?? throw new DeviceAssignmentBadDeviceException();
    }

    public void UpdatePerson(Person person)
    {
        // The person can change under any assignment type, and only null is refused.
        Person = person ?? throw new DeviceAssignmentBadUserException();
    }

    public void UpdateDeviceGroup(DeviceGroup deviceGroup)
    {
        // This mirrors UpdateDevice: a specific device assignment can never gain a group through
        // this path.
        if (AssignmentType.Equals(DeviceAssignmentType.SpecificDeviceAssignment))
        {
            throw new DeviceAssignmentWrongAssignmentToDeviceAssignmentException("Cannot update the device group because the current assignment type is a specific device assignment type.");
        }

        DeviceGroup = deviceGroup ?? throw new DeviceAssignmentBadDeviceGroupException();
    }
}
