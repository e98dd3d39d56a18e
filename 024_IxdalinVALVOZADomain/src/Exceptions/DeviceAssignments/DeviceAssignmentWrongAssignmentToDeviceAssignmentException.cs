using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentWrongAssignmentToDeviceAssignmentException : Exception
{
    public DeviceAssignmentWrongAssignmentToDeviceAssignmentException()
    {
    }

    public DeviceAssignmentWrongAssignmentToDeviceAssignmentException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentWrongAssignmentToDeviceAssignmentException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
