/*
 * Numbers the LSN diagnostic functions as ushort codes without gaps from 0x0000 to 0x0014, with
 * Count after them. Each Description attribute repeats its member name, so text read through
 * DescriptionAttribute matches ToString() only while both are edited together.
 */
using System;
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Represents all possible function IDs for the LSN bus.
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticFunctionID : ushort
    {
        /// <summary>
        /// Zero is GetAvailableDiagFunctions, so default(LsnDiagnosticFunctionID) names this
        /// function rather than no function.
        /// </summary>
        [Description("GetAvailableDiagFunctions")]
        GetAvailableDiagFunctions = 0x0000,
        [Description("StartAutoDetection")]
        StartAutoDetection = 0x0001,
        [Description("GetPhysicalDiagData")]
        GetPhysicalDiagData = 0x0002,
        [Description("ResetPhysicalDiagData")]
        ResetPhysicalDiagData = 0x0003,
        [Description("GetActualFaults")]
        GetActualFaults = 0x0004,
        [Description("GetCalibrationValue")]
        GetCalibrationValue = 0x0005,
        [Description("GetKammerzustandTempValue")]
        GetKammerzustandTempValue = 0x0006,
        [Description("GetErrorCode")]
        GetErrorCode = 0x0007,
        [Description("GetCOTempOpticalValue")]
        GetCOTempOpticalValue = 0x0008,
        [Description("GetHistoryFaults")]
        GetHistoryFaults = 0x0009,
        [Description("GetLastAnswer")]
        GetLastAnswer = 0x000A,
        [Description("GetSerialNumber")]
        GetSerialNumber = 0x000B,
        [Description("GetNoAnswerCount")]
        GetNoAnswerCount = 0x000C,
        [Description("GetPolWorkHrCountCOErr")]
        GetPolWorkHrCountCOErr = 0x000D,
        [Description("GetReasonForLastNegativeConfirmation")]
        GetReasonForLastNegativeConfirmation = 0x000E,
        [Description("GetRFChannelUsed")]
        GetRFChannelUsed = 0x000F,
        [Description("GetSmokeLevelAirFlowValue")]
        GetSmokeLevelAirFlowValue = 0x0010,
        [Description("GetStateChangeCount")]
        GetStateChangeCount = 0x0011,
        [Description("GetTagList")]
        GetTagList = 0x0012,
        [Description("GetTroubleType")]
        GetTroubleType = 0x0013,
        [Description("GetWrongAnswerCount")]
        GetWrongAnswerCount = 0x0014,
        /// <summary>
        /// Count is 0x0015 = 21, the number of functions above (0x0000 through 0x0014), so it can
        /// bound a loop or size an array. A function added before it needs Count raised by one.
        /// </summary>
        [Description("Count")]
        Count = 0x0015,
    }
}
