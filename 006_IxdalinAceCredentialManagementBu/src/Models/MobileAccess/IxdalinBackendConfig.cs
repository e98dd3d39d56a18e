/*
 * Carries a single setting: the backend URL as a plain string.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess
{
    public class IxdalinBackendConfig
    {
        public string BackendUrl { get; set; }
    }
}
