/*
 * Device request to accept an invite: its ID, a CSR and a push token.
 */
using System;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class InviteAcceptRequest
    {
        public Guid InviteID { get; set; }
        public string CSR { get; set; }
        public string NotificationToken { get; set; }
    }
}
