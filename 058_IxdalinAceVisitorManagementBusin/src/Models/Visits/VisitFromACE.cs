/*
 * Carries an ACE visitor ID with an authorization window given by AuthFrom and AuthUntil.
 */
using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitFromACE
    {
        public string ACEVisitorID { get; set; }
        public DateTimeOffset? AuthUntil { get; set; }
        public DateTimeOffset? AuthFrom { get; set; }
    }
}
