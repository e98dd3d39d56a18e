using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceGroupBadNameException : Exception
{
    public DeviceGroupBadNameException()
    {
    }

    public DeviceGroupBadNameException(string message)
        : base(message)
    {
    }

    public DeviceGroupBadNameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
