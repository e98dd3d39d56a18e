namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Different types of LSN diagnostic bus.
    /// </summary>
    public enum LsnDiagnosticBusTypes : int
    {
        /// <summary>
        /// Classic
        /// </summary>
        Classic = 0,

        /// <summary>
        /// NeoClassic
        /// </summary>
        NeoClassic,

        /// <summary>
        /// T-Tapped
        /// </summary>
        T_Tapped,

        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,
    }
}
