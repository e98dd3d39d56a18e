using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// HeldOff (1) is implicit: the reboot is deferred until the panel is not locked.
    /// </summary>
    [Serializable]
    public enum RebootResponseTypes : byte
    {
        /// <summary>
        /// Panel is applying an immediate reboot.
        /// </summary>
        Immediate = 0x00,
        /// <summary>
        /// Panel responded that OK to reboot and will reboot when its not locked.
        /// </summary>
        HeldOff,
    }
}
