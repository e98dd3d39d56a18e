using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentRequiredDeviceMissingException : Exception
{
    public DeviceAssignmentRequiredDeviceMissingException()
    {
    }

    public DeviceAssignmentRequiredDeviceMissingException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentRequiredDeviceMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
