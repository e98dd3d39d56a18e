/*
 * Plain settable holder for an array of origin strings and a card reader port string.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Hardware.Common;

public class AppSettingsConfig
{
    public string[] CorseOrigins
    {
        get;
        set;
    }

    public string CardReaderPort
    {
        get;
        set;
    }
}
