using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentBadDeviceException : Exception
{
    public DeviceAssignmentBadDeviceException()
    {
    }

    public DeviceAssignmentBadDeviceException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentBadDeviceException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
