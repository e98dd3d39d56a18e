/*
 * An installer invitation: contact details and notes, the invite link and acceptance flag, an
 * EmailToSend address, an optional validity end and a numeric invite status.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class Installer
    {
        public string InstallerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Notes { get; set; }
        public string InviteLink { get; set; }
        public bool IsInviteAccepted { get; set; }
        public string EmailToSend { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
        public int InviteStatusID { get; set; }
    }
}
