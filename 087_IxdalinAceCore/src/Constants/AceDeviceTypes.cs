/*
 * Holds the string codes for individual device types, a finer grouping than the family codes in
 * AceDeviceFamilies. Some of these codes are reused in IntegrationConstants.
 */
namespace Ixdalin.Ace.Core.Constants
{
    public static class AceDeviceTypes
    {
        public const string Workstation = "WS_NT";
        public const string Guardtour = "BSGUARDTOUR";
        public const string DMS = "DMS";
        public const string MAC = "MAC";
        /// <summary>
        /// SvSiDoor is one of the entries in IntegrationConstants.BlacklistedDeviceTypes.
        /// </summary>
        public const string SvSiDoor = "SVSIDOOR";
        public const string NormDoor = "NORMDOOR";
        public const string RevDoor = "REVDOOR";
        public const string Barrier = "BARRIER";
        public const string AMC_4W = "AMC_4W";
        public const string AMC_4R4 = "AMC_4R4";
        public const string AMC_2W = "AMC_2W";
        public const string PushButton = "BUTTON";
        public const string DOP = "DOP";
        public const string DIP = "DIP";
        public const string AMC_IO084W = "AMC_IO084W";
        public const string AMC_IO08 = "AMC_IO08";
        public const string AMC_IO16 = "AMC_IO16";
        public const string Replicator = "REPLICATOR";
        /// <summary>
        /// The same string value also appears as a literal in
        /// IntegrationConstants.AllowedDeviceFamilies, where it is listed as a family.
        /// </summary>
        public const string RedundantMac = "REDUNDANT_MAC";
        public const string OSDPReader = "OSDP";
        public const string LCTSLReader = "LCTSL";
    }
}
