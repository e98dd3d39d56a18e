/*
 * Describes an installer invited for mobile access: contact details, notes, the invite link and
 * the email to send to, an acceptance flag, a validity end and an invite status ID.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess
{
    public class Installer
    {
        public string InstallerID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CompanyName { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string? Notes { get; set; }

        public string? InviteLink { get; set; }
        public bool IsInviteAccepted { get; set; }

        public string? EmailToSend { get; set; }

        public DateTimeOffset? ValidTo { get; set; }

        public int InviteStatusID { get; set; }
    }
}
