using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentLocalUserCannotBeAssignedToDeviceGroupException : Exception
{
    public DeviceAssignmentLocalUserCannotBeAssignedToDeviceGroupException()
    {
    }

    public DeviceAssignmentLocalUserCannotBeAssignedToDeviceGroupException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentLocalUserCannotBeAssignedToDeviceGroupException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
