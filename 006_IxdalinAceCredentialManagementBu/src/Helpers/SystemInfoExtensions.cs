/*
 * Converts a SiteID of dash-separated decimal numbers into a hex string with two uppercase digits
 * per part, so 1-2-255 becomes 0102FF; a null or empty SiteID, or any part that is not a number
 * from 0 to 255, gives null.
 */
using System.Linq;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public static class SystemInfoExtensions
    {
        public static string GetHexSiteID(this SystemInfo systemInfo)
        {
            if (string.IsNullOrEmpty(systemInfo.SiteID))
            {
                return null;
            }

            bool isError = false;
            var hexSiteId = systemInfo.SiteID.Split("-").Select(s =>
            {
                if (byte.TryParse(s, out var i))
                {
                    return i.ToString("X2");
                }

                isError = true;
                return null;
            }).Aggregate((a, b) => a + b);

            if (isError)
            {
                return null;
            }

            return hexSiteId;
        }
    }
}
