using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This enumeration defines the point state types for system uncertainty.
    /// </summary>
    [Serializable]
    public enum PendingConditionTypes : byte
    {
        /// <summary>
        /// No overlying actions against the primary status indicator are required.
        /// </summary>
        Restored = 0x00,
        /// <summary>
        /// An overlying action is present, and must be indicated against the primary status indicator. The point state indicates the system is pending some action.
        /// </summary>
        Active = 0x01,
        /// <summary>
        /// The point state indicates the system results are pending some processing action. The point based state can be set to this value by the reporting application or by an action taken by a system based application (NMM, VAP, ...).
        /// </summary>
        PendingActive = 0x02,
    }
}
