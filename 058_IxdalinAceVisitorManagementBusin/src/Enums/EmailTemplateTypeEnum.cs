/*
 * Email template kinds numbered from 0: InviteCardholder is 0 and NotificationAboutPendingCards is
 * 4.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums
{
    public enum EmailTemplateTypeEnum
    {
        InviteCardholder,
        InviteInstaller,
        InviteVisitor,
        InformHostAboutCheckin,
        NotificationAboutPendingCards
    }
}
