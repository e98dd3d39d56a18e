using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Devices;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class DeviceWithSameNameAlreadyExistsException : Exception
{
    public string DeviceName { get; }

    public DeviceWithSameNameAlreadyExistsException(string deviceName)
        : base($"A device with the name '{deviceName}' already exists.")
    {
        DeviceName = deviceName;
    }
}
