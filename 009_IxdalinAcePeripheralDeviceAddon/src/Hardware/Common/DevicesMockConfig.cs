/*
 * Holds three nullable flags for card read, signature and scanner, where null stays distinct from
 * false.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common;

public class DevicesMockConfig
{
    public bool? CardRead
    {
        get;
        set;
    }

    public bool? Signature
    {
        get;
        set;
    }

    public bool? Scanner
    {
        get;
        set;
    }
}
