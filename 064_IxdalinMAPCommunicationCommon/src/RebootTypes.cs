using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Zero means not OK, so a default value refuses the reboot.
    /// </summary>
    [Serializable]
    public enum RebootTypes : byte
    {
        /// <summary>
        /// Not okay to reboot panel (i.e. in a trouble condition state).
        /// </summary>
        NotOkToReboot = 0x00,
        /// <summary>
        /// Okay to reboot panel.
        /// </summary>
        OkToReboot,
    }
}
