/*
 * Record describing one device or device-group assignment; only IsGroupAssignment stays settable
 * after initialization.
 */
namespace Ixdalin.VALVOZA.Models.Persons;

public sealed record MapAuthorizationModel
{
    public Guid? DeviceAssignmentID { get; init; }
    public Guid DeviceOrDeviceGroupID { get; init; }
    public bool IsGroupAssignment { get; set; }
    public DateTimeOffset CreationDate { get; init; }
}
