using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Specifies the behavior of the operation
    /// </summary>
    [Serializable]
    public enum RunStopActionTypes : byte
    {
        /// <summary>
        /// Stop
        /// </summary>
        Stop = 0x00,
        /// <summary>
        /// Run
        /// </summary>
        Run = 0x01,
    }
}
