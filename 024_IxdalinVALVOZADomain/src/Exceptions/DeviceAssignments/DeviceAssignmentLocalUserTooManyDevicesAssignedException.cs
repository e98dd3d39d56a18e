using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentLocalUserTooManyDevicesAssignedException : Exception
{
    public DeviceAssignmentLocalUserTooManyDevicesAssignedException()
    {
    }

    public DeviceAssignmentLocalUserTooManyDevicesAssignedException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentLocalUserTooManyDevicesAssignedException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
