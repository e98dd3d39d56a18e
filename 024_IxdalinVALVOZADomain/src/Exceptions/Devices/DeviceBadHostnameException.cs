using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceBadHostnameException : Exception
{
    public DeviceBadHostnameException()
    {
    }

    public DeviceBadHostnameException(string message)
        : base(message)
    {
    }

    public DeviceBadHostnameException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
