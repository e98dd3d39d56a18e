/*
 * Builds the lists of permitted device families, blacklisted device types and device groups that
 * have zones, mostly from the AceDeviceFamilies and AceDeviceTypes constants plus a few literal
 * codes.
 */
using System.Collections.Generic;


namespace Ixdalin.Ace.Core.Constants
{
    public static class IntegrationConstants
    {
        /// <summary>
        /// This is exposed as an IEnumerable over an array, so each membership check is a linear
        /// scan.
        /// </summary>
        public static readonly IEnumerable<string> AllowedDeviceFamilies = new string[]
            { AceDeviceFamilies.DMS, AceDeviceFamilies.MAC, "REDUNDANT_MAC", AceDeviceFamilies.AMC, "AMC_IO", AceDeviceFamilies.Entrance, AceDeviceFamilies.Door, AceDeviceFamilies.Reader, AceDeviceFamilies.Dip, AceDeviceFamilies.Dop };

        public static readonly IEnumerable<string> BlacklistedDeviceTypes = new string[]
            { "ELV", "ELF", "SVSICTRL", AceDeviceTypes.SvSiDoor, "SVSIRDR" };

        /// <summary>
        /// Lookups in this HashSet are exact string matches, so leading zeros matter: "5" does not
        /// match "05".
        /// </summary>
        public static readonly HashSet<string> DeviceGroupsWithZones = new HashSet<string> {"05","07","09","14"};
    }
}
