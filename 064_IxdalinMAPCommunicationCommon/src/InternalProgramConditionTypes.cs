namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Internal program condition types.
    /// </summary>
    public enum InternalProgramConditionTypes : byte
    {
        /// <summary>
        /// Internal program is disabled.
        /// </summary>
        Disabled = 0x00,

        /// <summary>
        /// Internal program is enabled.
        /// </summary>
        Enabled = 0x01,

        Deactivated = Disabled,
        Activated = Enabled,
    }
}
