/*
 * Invite data returned by the backend: the invite ID, creation, deletion and validity times, the
 * creating user, status and type enums, a thumbprint, an ACE card number with four card code
 * fields, a device public key and signature, and the invitee's contact details and invite link.
 * DeleteDate is the only nullable time, so it stays null until the invite has a deletion date.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class InviteIxdalinBackendResult
    {
        public Guid InviteId { get; set; }
        public DateTimeOffset CreateDate { get; set; }
        public DateTimeOffset? DeleteDate { get; set; }
        public DateTimeOffset ValidTo { get; set; }
        public string CreatorUserId { get; set; }
        public InviteStatusEnum InviteStatus { get; set; }
        public InviteTypeEnum InviteType { get; set; }
        public string Thumbprint { get; set; }
        public string AceCardNumber { get; set; }
        public string AceCardCodeData { get; set; }
        public string AceCardCodeData2 { get; set; }
        public string AceCardCodeData3 { get; set; }
        public string AceCardCodeData4 { get; set; }
        public string DevicePublicKey { get; set; }
        public string DeviceSignature { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Notes { get; set; }
        public string InviteLink { get; set; }
    }
}
