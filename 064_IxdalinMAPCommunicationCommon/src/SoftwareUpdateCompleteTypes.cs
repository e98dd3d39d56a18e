/*
 * Byte result of a software update; zero, the default, means Failed.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable]
    public enum SoftwareUpdateCompleteTypes : byte
    {
        Failed = 0x00,
        Success = 0x01,
    }
}
