/*
 * Converts a dash-separated decimal SiteID into a hex string: each part must parse as a byte and
 * becomes two uppercase hex digits, so 10-255-3 gives 0AFF03.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    public static class SystemInfoExtensions
    {
        public static string? GetHexSiteID(this SystemInfo systemInfo)
        {
            if (string.IsNullOrEmpty(systemInfo.SiteID))
                return null;

            bool isError = false;

            var hexSiteID = systemInfo.SiteID.Split("-")
                .Select(s =>
                {
                    if (byte.TryParse(s, out byte b))
                        return b.ToString("X2");
                    else
                        isError = true;

                    return null;
                })
                .Aggregate((a, b) => a + b);

            // A part that doesn't parse makes the result null; isError is set inside the Select
            // lambda, which Aggregate has already run by this point.
            if (isError)
                return null;

            return hexSiteID;
        }
    }
}
