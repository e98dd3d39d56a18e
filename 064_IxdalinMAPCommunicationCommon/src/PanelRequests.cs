/*
 * Two ushort panel request codes, consecutive at 0x86 and 0x87.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable]
    public enum PanelRequests : ushort
    {
        ConfigUpdateComplete = 0x86,
        SoftwareUpdateComplete = 0x87
    }
}
