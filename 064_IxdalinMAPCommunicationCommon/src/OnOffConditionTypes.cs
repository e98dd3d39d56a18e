using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This enumeration defines basic on and off parameters.
    /// </summary>
    [Serializable]
    public enum OnOffConditionTypes : byte
    {
        /// <summary>
        /// OFF
        /// </summary>
        Off = 0x00,
        /// <summary>
        /// ON
        /// </summary>
        On = 0x01,
    }
}
