/*
 * Visit edit data paired with fields read from ACE: the visitor class name, host and attendant
 * names and email, not-found flags and update flags. These sit on top of the inherited ACE visitor
 * ID and authorization window.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitEditFromACE : VisitFromACE
    {
        public VisitEdit Visit { get; }

        /// <summary>
        /// Throws on null, and Visit has no setter, so it is never null after construction.
        /// </summary>
        public VisitEditFromACE(VisitEdit visit)
        {
            Visit = visit ?? throw new ArgumentNullException(nameof(visit));
        }

        public bool IsNewACEVisitorID { get; set; }

        public string VisitorClassName { get; set; }
        public string HostLastName { get; set; }
        public string HostFirstName { get; set; }
        public string HostEmail { get; set; }
        public bool HostNotFound { get; set; }
        public string AttendantFirstName { get; set; }
        public string AttendantLastName { get; set; }
        public bool AttendantNotFound { get; set; }
        public bool ArrivalUpdate { get; set; }
        public bool DepartureUpdate { get; set; }
    }
}
