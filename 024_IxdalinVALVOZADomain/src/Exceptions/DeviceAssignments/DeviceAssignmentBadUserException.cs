using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentBadUserException : Exception
{
    public DeviceAssignmentBadUserException()
    {
    }

    public DeviceAssignmentBadUserException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentBadUserException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
