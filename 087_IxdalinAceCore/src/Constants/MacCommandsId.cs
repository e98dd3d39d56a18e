namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Command types implemented by MACs.
    /// </summary>
    public static class MacCommandsId
    {
        /// <summary>
        /// Perform a cold start on the MAC.
        /// </summary>
        public const string ColdStart = "MacColdStart";

        /// <summary>
        /// Perform a warm start on the MAC.
        /// </summary>
        public const string WarmStart = "MacWarmStart";

        /// <summary>
        /// Perform a synchronization between a redundant MAC pair.
        /// </summary>
        public const string Synchronize = "MacSynchronize";

        /// <summary>
        /// Switch between a redundant MAC pair.
        /// </summary>
        public const string Switch = "MacSwitch";

        /// <summary>
        /// Perform a status query for the MAC.
        /// </summary>
        public const string GetMacState = "GetMacState";

        /// <summary>
        /// Enable access sequence monitoring at the MAC.
        /// </summary>
        public const string EnableAccessSequenceMonitoring = "MacEnableAccessSequenceMonitoring";

        /// <summary>
        /// Disable access sequence monitoring at the MAC.
        /// </summary>
        public const string DisableAccessSequenceMonitoring = "MacDisableAccessSequenceMonitoring";

        /// <summary>
        /// The unnumbered activate command and the fifteen numbered variants below are separate
        /// command type strings. Each numbered value keeps the two-digit suffix after a hyphen, so
        /// level 1 is "MacActivateThreatLevel-01", never "-1". Code that builds these strings from
        /// a level number must zero-pad to two digits to match. Levels run from 01 to 15 only.
        /// </summary>
        public const string ActivateThreatLevel = "MacActivateThreatLevel";
        public const string ActivateThreatLevel01 = "MacActivateThreatLevel-01";
        public const string ActivateThreatLevel02 = "MacActivateThreatLevel-02";
        public const string ActivateThreatLevel03 = "MacActivateThreatLevel-03";
        public const string ActivateThreatLevel04 = "MacActivateThreatLevel-04";
        public const string ActivateThreatLevel05 = "MacActivateThreatLevel-05";
        public const string ActivateThreatLevel06 = "MacActivateThreatLevel-06";
        public const string ActivateThreatLevel07 = "MacActivateThreatLevel-07";
        public const string ActivateThreatLevel08 = "MacActivateThreatLevel-08";
        public const string ActivateThreatLevel09 = "MacActivateThreatLevel-09";
        public const string ActivateThreatLevel10 = "MacActivateThreatLevel-10";
        public const string ActivateThreatLevel11 = "MacActivateThreatLevel-11";
        public const string ActivateThreatLevel12 = "MacActivateThreatLevel-12";
        public const string ActivateThreatLevel13 = "MacActivateThreatLevel-13";
        public const string ActivateThreatLevel14 = "MacActivateThreatLevel-14";
        public const string ActivateThreatLevel15 = "MacActivateThreatLevel-15";

        /// <summary>
        /// Deactivation takes no level suffix, so there is one deactivate command for all threat
        /// levels.
        /// </summary>
        public const string DeactivateThreatLevel = "MacDeactivateThreatLevel";
    }
}
