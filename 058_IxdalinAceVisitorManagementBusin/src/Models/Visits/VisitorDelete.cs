using System;
using System.Collections.Generic;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    /// <summary>
    /// Lists what to remove for one visitor: the visitor, its visits and its mobile cards. Both
    /// lists start empty, so an empty list means nothing of that kind is removed.
    /// </summary>
    public class VisitorDelete
    {
        public VisitorDelete()
        {
            VisitIds = new List<Guid>();
            MobileCardAceIds = new List<string>();
        }

        public string AceVisitorId { get; set; }                                    // Ace visitor id
        public Guid VisitorId { get; set; }                                         // Visitor id
        public IList<Guid> VisitIds { get; set; }                                   // Visit Ids to delete
        public IList<string> MobileCardAceIds { get; set; }                         // Mobile cards ids to delete
    }
}
