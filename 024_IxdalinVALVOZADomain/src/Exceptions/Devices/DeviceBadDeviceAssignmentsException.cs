using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadDeviceAssignmentsException : Exception
{
    public DeviceBadDeviceAssignmentsException()
    {
    }

    public DeviceBadDeviceAssignmentsException(string message)
        : base(message)
    {
    }

    public DeviceBadDeviceAssignmentsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
