/*
 * Three nullable switches for card reading, signature and scanner; null leaves each one unset.
 */
namespace Ixdalin.Ace.VisitorManagement.Hardware.Common
{
    public class DevicesMockConfig
    {
        public bool? CardRead { get; set; }

        public bool? Signature { get; set; }

        public bool? Scanner { get; set; }
    }
}
