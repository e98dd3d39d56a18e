/*
 * Site ID, company name and build version describing the running system.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class SystemInfo
    {
        public string SiteID { get; set; }
        public string CompanyName { get; set; }
        public string BuildVersion { get; set; }
    }
}
