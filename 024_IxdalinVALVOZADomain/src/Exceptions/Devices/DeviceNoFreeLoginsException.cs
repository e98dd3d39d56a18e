using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceNoFreeLoginsException : Exception
{
    public DeviceNoFreeLoginsException()
    {
    }

    public DeviceNoFreeLoginsException(string message)
        : base(message)
    {
    }

    public DeviceNoFreeLoginsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
