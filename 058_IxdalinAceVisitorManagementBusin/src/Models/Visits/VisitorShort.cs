/*
 * Minimal visitor record holding ACEVisitorID, VisitorID and the optional active and nearest visit
 * IDs.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitorShort
    {
        public string ACEVisitorID { get; set; }
        
        public Guid? ActiveVisitID { get; set; }
        public Guid? NearestVisitID { get; set; }
        public Guid VisitorID { get; set; }
    }
}
