/*
 * Invite recipient kinds: Cardholder is 0 and the default, and Installer is 1.
 */
#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    public enum InviteTypeEnum
    {
        Cardholder,
        Installer
    }
}

#pragma warning restore 1591
