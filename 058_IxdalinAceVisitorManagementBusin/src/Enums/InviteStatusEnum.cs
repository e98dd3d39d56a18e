/*
 * Invite states numbered from 0, so a default value reads as New.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    public enum InviteStatusEnum
    {
        New,
        Accepted,
        Deleted
    }
}
