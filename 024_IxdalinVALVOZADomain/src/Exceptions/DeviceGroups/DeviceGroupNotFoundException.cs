using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.DeviceGroups;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceGroupNotFoundException : Exception
{
    public DeviceGroupNotFoundException()
    {
    }

    public DeviceGroupNotFoundException(string message)
        : base(message)
    {
    }

    public DeviceGroupNotFoundException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
