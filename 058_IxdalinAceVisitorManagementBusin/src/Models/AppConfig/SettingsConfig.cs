/*
 * Application settings with start-over timeouts defaulting to 15 and 10 seconds. The constructor
 * creates the MobileAccess section, while IdentityServer starts null. DenyFiles returns a new
 * array holding only ".svg" on each read.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig
{
    public class SettingsConfig
    {
        public SettingsConfig()
        {
            MobileAccess = new();
        }

        public int StartoverTimeoutAskSeconds { get; set; } = 15;
        public int StartoverTimeoutResetSeconds { get; set; } = 10;
        public int PageSizeNumberOfVisit { get; set; }
        public int MaximumUploadFileSizeBytes { get; set; }
        public IdentityServerConfig IdentityServer { get; set; }
        public MobileAccessConfig MobileAccess { get; set; }
        public string[] DenyFiles => new string[] {
            ".svg"
        };
    }
}
