using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentTypeNotFoundException : Exception
{
    public DeviceAssignmentTypeNotFoundException()
    {
    }

    public DeviceAssignmentTypeNotFoundException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentTypeNotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
