/*
 * Settings model with an origins array and a card reader port.
 */
namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Models
{
    public class AppSettingsConfig
    {
        public string[] CorseOrigins { get; set; }

        public string CardReaderPort { get; set; }
    }
}
