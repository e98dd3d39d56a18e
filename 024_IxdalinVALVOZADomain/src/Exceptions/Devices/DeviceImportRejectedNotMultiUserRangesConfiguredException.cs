using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceImportRejectedNotMultiUserRangesConfiguredException : Exception
{
    public DeviceImportRejectedNotMultiUserRangesConfiguredException()
    {
    }

    public DeviceImportRejectedNotMultiUserRangesConfiguredException(string message)
        : base(message)
    {
    }

    public DeviceImportRejectedNotMultiUserRangesConfiguredException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
