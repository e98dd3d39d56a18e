/*
 * Filter for invite searches: free text, optional status, type and validity bounds, and an array
 * of invite IDs; nullable fields leave a criterion unset.
 */
using System;
using Ixdalin.Access.MobileAccessBackend.Data.Models.Enums;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models
{
    public class SearchInviteModel
    {
        public string Text { get; set; }
        public InviteStatus? InviteStatus { get; set; }
        public InviteType? InviteType { get; set; }
        public DateTimeOffset? ValidFrom { get; set; }
        public DateTimeOffset? ValidTo { get; set; }
        public Guid[] InviteIds { get; set; }
    }
}
