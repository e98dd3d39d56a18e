using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentBadDeviceGroupException : Exception
{
    public DeviceAssignmentBadDeviceGroupException()
    {
    }

    public DeviceAssignmentBadDeviceGroupException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentBadDeviceGroupException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
