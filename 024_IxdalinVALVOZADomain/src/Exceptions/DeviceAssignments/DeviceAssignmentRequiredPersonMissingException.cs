using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentRequiredPersonMissingException : Exception
{
    public DeviceAssignmentRequiredPersonMissingException()
    {
    }

    public DeviceAssignmentRequiredPersonMissingException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentRequiredPersonMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
