using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceFailedToRequestRangesFromPanelException : Exception
{
    public DeviceFailedToRequestRangesFromPanelException()
    {
    }

    public DeviceFailedToRequestRangesFromPanelException(string message)
        : base(message)
    {
    }

    public DeviceFailedToRequestRangesFromPanelException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
