using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// LSN Diagnostic specific StatusTypes
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticStatusTypes : short
    {
        /// <summary>
        /// The type is signed only so that UnknownProblem can be -1. The device codes are 0 to 6.
        /// Zero is Reserved, so a default value does not read as Success.
        /// </summary>
        Reserved = 0,
        Success = 1,
        Failed = 2, // genreal failure (special error cases in others)
        AlreadyRunning = 3, // operation (especially function) is already running
        DeviceTypeNotSupported = 4, // operation (especially function) for particular device
        RequestOutOfRange = 5, // operation (i.e. params, function) are out of valid range
        GatewayInRunState = 6, // this is special error for functions because of Limitations of Gateway SW

        /// <summary>
        /// This negative value lies outside the 0 to 6 codes listed above.
        /// </summary>
        UnknownProblem = -1,
    }
}
