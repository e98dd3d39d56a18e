using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException : Exception
{
    public DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException()
    {
    }

    public DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentDeviceAssignedToNonExistingDeviceGroupException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
