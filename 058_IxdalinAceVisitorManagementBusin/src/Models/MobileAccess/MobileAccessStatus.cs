/*
 * Mobile access state of a card: its ID, temporary-card flag, mobile invite text, number, ACE card
 * ID, optional validity end and invite status ID.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class MobileAccessStatus
    {
        public Guid CardID { get; set; }
        public bool IsTempCard { get; set; }
        public string MobileInvite { get; set; }
        public string Number { get; set; }
        public string ACECardID { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
        public int InviteStatusID { get; set; }
    }
}
