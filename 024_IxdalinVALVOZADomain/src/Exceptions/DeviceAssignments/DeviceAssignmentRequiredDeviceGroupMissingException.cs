using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentRequiredDeviceGroupMissingException : Exception
{
    public DeviceAssignmentRequiredDeviceGroupMissingException()
    {
    }

    public DeviceAssignmentRequiredDeviceGroupMissingException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentRequiredDeviceGroupMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
