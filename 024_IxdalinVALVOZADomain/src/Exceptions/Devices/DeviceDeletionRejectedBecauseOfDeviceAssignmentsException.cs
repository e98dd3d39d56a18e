using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceDeletionRejectedBecauseOfDeviceAssignmentsException : Exception
{
    public DeviceDeletionRejectedBecauseOfDeviceAssignmentsException()
    {
    }

    public DeviceDeletionRejectedBecauseOfDeviceAssignmentsException(string message)
        : base(message)
    {
    }

    public DeviceDeletionRejectedBecauseOfDeviceAssignmentsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
