/*
 * Holds the access host and login credentials. AceApi overwrites Password with the decrypted
 * stored value.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig
{
    public class AceSDKConfig
    {
        public string Host { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
