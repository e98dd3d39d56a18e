using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceAssignments;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceAssignmentWrongAssignmentToGroupAssignmentException : Exception
{
    public DeviceAssignmentWrongAssignmentToGroupAssignmentException()
    {
    }

    public DeviceAssignmentWrongAssignmentToGroupAssignmentException(string message)
        : base(message)
    {
    }

    public DeviceAssignmentWrongAssignmentToGroupAssignmentException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
