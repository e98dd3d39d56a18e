/*
 * Mobile access backends numbered 1 and 2; a value of 0 names neither.
 */
#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    public enum MobileAccessBackendEnum
    {
        Ixdalin = 1,

        IdentityServer = 2
    }
}

#pragma warning restore 1591
