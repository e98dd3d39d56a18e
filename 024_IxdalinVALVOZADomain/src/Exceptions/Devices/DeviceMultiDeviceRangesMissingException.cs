using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceMultiDeviceRangesMissingException : Exception
{
    public DeviceMultiDeviceRangesMissingException()
    {
    }

    public DeviceMultiDeviceRangesMissingException(string message)
        : base(message)
    {
    }

    public DeviceMultiDeviceRangesMissingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
