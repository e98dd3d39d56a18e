/*
 * Identifies the site by its site ID, company name and build version.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess
{
    public class SystemInfo
    {
        public string SiteID { get; set; }

        public string CompanyName { get; set; }

        public string BuildVersion { get; set; }
    }
}
