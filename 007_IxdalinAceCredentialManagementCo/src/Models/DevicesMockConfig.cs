/*
 * Holds three nullable flags; each may be true, false or left null.
 */
namespace Ixdalin.Ace.CredentialManagement.Common.Models
{
    public class DevicesMockConfig
    {
        public bool? CardRead { get; set; }
        public bool? Signature { get; set; }
        public bool? Scanner { get; set; }
    }
}
