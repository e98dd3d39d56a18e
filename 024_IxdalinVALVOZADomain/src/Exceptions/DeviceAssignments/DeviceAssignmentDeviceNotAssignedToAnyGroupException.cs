using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentDeviceNotAssignedToAnyGroupException : Exception
{
    public DeviceAssignmentDeviceNotAssignedToAnyGroupException()
    {
    }

    public DeviceAssignmentDeviceNotAssignedToAnyGroupException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentDeviceNotAssignedToAnyGroupException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
