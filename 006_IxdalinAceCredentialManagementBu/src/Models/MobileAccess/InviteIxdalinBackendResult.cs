/*
 * Maps an invite as returned by the mobile access backend. It holds the invite ID, create, delete
 * and validity times, the creator, status and type enums, the card number and code data, the
 * device key and signature, and the invitee's contact details and link.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess
{
    public class InviteIxdalinBackendResult
    {
        /// <summary>
        /// Invite ID
        /// </summary>
        public Guid InviteId { get; set; }
        public DateTimeOffset CreateDate { get; set; }
        /// <summary>
        /// Nullable, unlike CreateDate and ValidTo.
        /// </summary>
        public DateTimeOffset? DeleteDate { get; set; }
        public DateTimeOffset ValidTo { get; set; }
        public string CreatorUserId { get; set; }
        public InviteStatusEnum InviteStatus { get; set; }
        public InviteTypeEnum InviteType { get; set; }
        public string? Thumbprint { get; set; }
        public string? AceCardNumber { get; set; }
        /// <summary>
        /// The first card code data string is non-nullable, while the other three are nullable.
        /// </summary>
        public string AceCardCodeData { get; set; }
        public string? AceCardCodeData2 { get; set; }
        public string? AceCardCodeData3 { get; set; }
        public string? AceCardCodeData4 { get; set; }
        public string? DevicePublicKey { get; set; }
        public string? DeviceSignature { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CompanyName { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string Notes { get; set; }

        public string InviteLink { get; set; }
    }
}
