namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Byte-backed: Abort is 0x00 and Initiate is 0x01, the values used by LSNGatewayDiscovery.
    /// </summary>
    public enum InitiateAbortActionTypes : byte
    {
        /// <summary>
        /// Requests gateway discovery to stop
        /// </summary>
        Abort = 0x00,

        /// <summary>
        /// Requests gateway discovery to start.
        /// </summary>
        Initiate = 0x01,
    }
}
