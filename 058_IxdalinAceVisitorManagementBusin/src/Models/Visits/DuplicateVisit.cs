/*
 * Groups one visitor with a list of visits held as its duplicates.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class DuplicateVisit
    {
        public VisitorShort Visitor { get; set; }
        public List<VisitShort> Duplicates { get; set; }
    }
}
