using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentBadLoginException : Exception
{
    public DeviceAssignmentBadLoginException()
    {
    }

    public DeviceAssignmentBadLoginException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentBadLoginException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
