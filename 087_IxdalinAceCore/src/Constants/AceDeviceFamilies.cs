/*
 * Holds the string codes for device families, kept as constants so other code compares against one
 * fixed spelling of each.
 */
namespace Ixdalin.Ace.Core.Constants
{
    public static class AceDeviceFamilies
    {
        public const string DMS = "DMS";
        public const string MAC = "MAC";
        public const string AMC = "LAC";
        public const string Entrance = "ENTRANCE";
        public const string Dip = "DIP";
        public const string Dop = "DOP";
        public const string Reader = "READER";
        public const string Door = "DOOR";
        /// <summary>
        /// Workstation is not included in IntegrationConstants.AllowedDeviceFamilies.
        /// </summary>
        public const string Workstation = "WS";
    }
}
