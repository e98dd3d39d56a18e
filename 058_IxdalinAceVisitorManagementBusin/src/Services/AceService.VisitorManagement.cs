/*
 * Sets the access window of an ACE visitor from its arrival and expected departure, copying each
 * value it sets onto the visit when one is given.
 */
using MimeKit.Tnef;
using System;
using System.Linq;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class AceService
    {
        /// <summary>
        /// Validity time of Card : make sure Card is not able to access after the date of the visit ex: Access Card A from today to a Month
        /// </summary>
        private void ValidityTimeOfCards(IACEVisitors aceVisitor, VisitEditFromACE visit, ConfigurationSystemByGroup defaultVisitDuration)
        {
            // Set validity for this visitor
            if (aceVisitor.ARRIVALDATE > new DateTime(1900, 1, 1))
            {
                // Dates at or before 1 January 1900 count as unset. An arrival after that date
                // with no start gets a start of now.
                if (aceVisitor.AUTHFROM == null)
                {
                    aceVisitor.AUTHFROM = DateTime.Now;
                    if (visit != null)
                    {
                        visit.AuthFrom = aceVisitor.AUTHFROM;
                    }
                }
            }
            if (aceVisitor.ARRIVALDATE > new DateTime(1900, 1, 1))
            {
                // A configured duration that is not an integer falls back to 8 hours.
                if (!int.TryParse(defaultVisitDuration.Value, out int totalHoursToPlus))
                {
                    totalHoursToPlus = 8;
                }

                if (aceVisitor.DEPARTEXPECTED > new DateTime(1900, 1, 1))
                {
                    aceVisitor.AUTHUNTIL = aceVisitor.DEPARTEXPECTED;
                }
                else
                {
                    // Without an expected departure, the window ends a fixed number of hours after
                    // arrival: arrival 09:00 with duration 8 ends at 17:00.
                    aceVisitor.AUTHUNTIL = aceVisitor.ARRIVALDATE.AddHours(totalHoursToPlus);
                }

                if (visit != null)
                {
                    visit.AuthUntil = aceVisitor.AUTHUNTIL;
                }

                // If the start falls after the end, for example now 20:00 and end 17:00, the start
                // moves back to the end minus the duration, giving 09:00.
                if (aceVisitor.AUTHFROM > aceVisitor.AUTHUNTIL)
                {
                    aceVisitor.AUTHFROM = aceVisitor.AUTHUNTIL.Value.AddHours(-totalHoursToPlus);
                    if (visit != null)
                    {
                        visit.AuthFrom = aceVisitor.AUTHFROM;
                    }
                }
            }

        }
    }
}
