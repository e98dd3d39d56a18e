/*
 * Mobile access state for one person card: card and person-card IDs, invite, number, optional
 * access system card ID, validity end and invite status ID.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess
{
    public class MobileAccessStatus
    {
        public Guid CardID { get; set; }

        public Guid PersonCardID { get; set; }

        public string MobileInvite { get; set; }

        public string Number { get; set; }

        public string? ACECardID { get; set; }

        public DateTimeOffset? ValidTo { get; set; }

        public int InviteStatusID { get; set; }
    }
}
