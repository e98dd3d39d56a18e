/*
 * Holds a redirect link and a mobile link.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess
{
    public class MobileAccessLink
    {
        public string RedirectLink { get; set; }
        public string MobileLink { get; set; }
    }
}
