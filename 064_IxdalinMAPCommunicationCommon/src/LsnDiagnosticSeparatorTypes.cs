using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This enumerations defines additional separators (dividers) which must be inserted into the position of the replayed records.
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticSeparatorTypes : byte
    {
        /// <summary>
        /// Insert empty record
        /// </summary>
        BlankLine = 0x00,
        /// <summary>
        /// Insert record identical to the last one
        /// </summary>
        StraightLine = 0x01,
    }
}
