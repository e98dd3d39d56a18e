/*
 * Holds a list of visit summaries, started empty, and a separately set Count that need not equal
 * the list's length.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitList
    {
        public VisitList()
        {
            this.Visits = new List<VisitShort>();
        }

        public IList<VisitShort> Visits { get; set; }

        public int Count { get; set; }
    }
}
