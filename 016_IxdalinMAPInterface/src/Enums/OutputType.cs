/*
 * Kinds of output; implicit values start at Lamp = 0 and follow declaration order.
 */
using System;

namespace Ixdalin.MAP.Interface.Enums
{
        [Serializable]
        public enum OutputType
        {
            Lamp,
            Speaker,
            ControlOutput,
            Bell,
            Strobe,
            Sounder,
            VirtualOutput
        }
}
