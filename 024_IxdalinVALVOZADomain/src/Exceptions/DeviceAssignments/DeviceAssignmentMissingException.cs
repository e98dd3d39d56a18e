using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentMissingException : Exception
{
    public DeviceAssignmentMissingException()
    {
    }

    public DeviceAssignmentMissingException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
