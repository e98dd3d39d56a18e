namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Internal Program State bits
    /// </summary>
    public enum InternalProgramStateBits : ushort
    {
        /// <summary>
        /// internal program 1 active
        /// </summary>
        InternalProgram1Active = 0x0001,

        /// <summary>
        /// internal program 2 active
        /// </summary>
        InternalProgram2Active = 0x0002,

        /// <summary>
        /// internal program 3 active
        /// </summary>
        InternalProgram3Active = 0x0004,

        /// <summary>
        /// internal program 4 active
        /// </summary>
        InternalProgram4Active = 0x0008,

        /// <summary>
        /// internal program 5 active
        /// </summary>
        InternalProgram5Active = 0x0010,

        /// <summary>
        /// internal program 6 active
        /// </summary>
        InternalProgram6Active = 0x0020,

        /// <summary>
        /// internal program 7 active
        /// </summary>
        InternalProgram7Active = 0x0040,

        /// <summary>
        /// internal program 8 active
        /// </summary>
        InternalProgram8Active = 0x0080,

        /// <summary>
        /// internal program 9 active
        /// </summary>
        InternalProgram9Active = 0x0100,

        /// <summary>
        /// internal program 10 active
        /// </summary>
        InternalProgram10Active = 0x0200,

        /// <summary>
        /// internal program 11 active
        /// </summary>
        InternalProgram11Active = 0x0400,

        /// <summary>
        /// internal program 12 active
        /// </summary>
        InternalProgram12Active = 0x0800,

        /// <summary>
        /// internal program 13 active
        /// </summary>
        InternalProgram13Active = 0x1000,

        /// <summary>
        /// internal program 14 active
        /// </summary>
        InternalProgram14Active = 0x2000,
    }
}
