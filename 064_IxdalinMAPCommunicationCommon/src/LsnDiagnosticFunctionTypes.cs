/*
 * Ushort kinds of LSN diagnostic request; None is zero, so an unset value reads as None.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// LSN Diagnostic specific FunctionTypes
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticFunctionTypes : ushort
    {
        None = 0x00,
        FunctionRequest = 0x01,  
        Command = 0x02,  
        DataRequest = 0x03,  
    }
}
