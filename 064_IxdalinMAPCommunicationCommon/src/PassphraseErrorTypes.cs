using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// NotUsed (0) means the passphrase was not checked. It does not mean it was accepted.
    /// </summary>
    [Serializable]
    public enum PassphraseErrorTypes : byte
    {
        /// <summary>
        /// Not checked in the previous request
        /// </summary>
        NotUsed = 0x00,
        /// <summary>
        /// Invalid passphrase
        /// </summary>
        Invalid = 0x01,
    }
}
