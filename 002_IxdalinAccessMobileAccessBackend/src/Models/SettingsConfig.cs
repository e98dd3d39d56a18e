/*
 * Bound configuration: company name and invite lifetime in days, default 30.
 */
namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class SettingsConfig
    {
        public string CompanyName { get; set; }
        public double InviteValidInDays { get; set; } = 30;
    }
}
