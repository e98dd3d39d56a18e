/*
 * Holds fixed state names, grouped as ready-to-arm values, an active/deactivated pair and general
 * device states. Because they are const, each value is copied at compile time into any assembly
 * that uses it, so changing one means rebuilding those callers.
 */
namespace Ixdalin.MAP.OPC.Interface.Config
{
    public static class StateConstants
    {
        /// <summary>
        /// Ready-to-arm group; none and unknown also sit here.
        /// </summary>
        public const string Bypass = "bypass";
        public const string ReadyToArm = "readytoarm";
        public const string ReadyToDisarm = "readytodisarm";
        public const string NotReadyToArm = "notreadytoarm";
        public const string None = "none";
        public const string Unknown = "unknown";

        public const string Active = "active";
        public const string Deactivated = "deactivated";

        /// <summary>
        /// General states; multi-word names use single spaces, for example "tamper internal".
        /// </summary>
        public const string Normal = "normal";
        public const string Fault = "fault";
        public const string TamperInternal = "tamper internal";
        public const string TamperExternal = "tamper external";
        public const string InternalAlarm = "internal alarm";
        public const string FireInternal = "fire internal";
        public const string FireExternal = "fire external";
        public const string TechnicalAlarm = "technical alarm";
        public const string WalkTest = "walk test";
        public const string Verification = "verification";
        public const string IntrusionAlarm = "intrusion alarm";
        public const string InstallerMode = "installer mode";
        public const string HoldUp = "holdup";
        public const string Duress = "duress";
        public const string Disarmed = "disarmed";
        public const string Armed = "armed";
        public const string Disabled = "disabled";
        /// <summary>
        /// PE, P4 and G8 are the only uppercase values here.
        /// </summary>
        public const string PE = "PE";
        public const string P4 = "P4";
        public const string G8 = "G8";
        public const string Trouble = "trouble";
        public const string Antimask = "antimask";
        public const string TroubleAndDeactivated = "trouble and deactivated";
        public const string Busy = "busy";
    }
}
