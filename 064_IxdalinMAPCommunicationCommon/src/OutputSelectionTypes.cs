/*
 * Byte selector for an output: AuxOutput is zero, then OutputA, OutputB.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable]
    public enum OutputSelectionTypes : byte
    {
        AuxOutput = 0x00,
        OutputA = 0x01,
        OutputB = 0x02,
    }
}
