/*
 * Settings model with one nullable flag, Signature, defaulting to false.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Models
{
    public class DevicesMockConfig
    {
        public bool? Signature { get; init; } = false;
    }
}
