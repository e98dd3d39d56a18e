using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DevicePasscodeRequiredException : Exception
{
    public DevicePasscodeRequiredException()
    {
    }

    public DevicePasscodeRequiredException(string message)
        : base(message)
    {
    }

    public DevicePasscodeRequiredException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
