/*
 * System info for clients: site ID, company name and build version.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class SystemInfo
    {
        public string SiteID { get; set; }
        public string CompanyName { get; set; }
        public string BuildVersion { get; set; }
    }
}
