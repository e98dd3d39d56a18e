/*
 * Combinable flags; OK is 0 with no bit set, and WebCamera | SignedPad is 3.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    [Flags]
    public enum WrongFillDataEnum
    {
        OK = 0,

        WebCamera = 1,

        SignedPad = 2
    }
}
