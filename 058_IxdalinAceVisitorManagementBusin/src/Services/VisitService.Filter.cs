/*
 * Turns a visit filter into an untracked Entity Framework query over visits. Each active criterion
 * appends one predicate to a list, and a soft-delete predicate is always appended. The list is
 * then combined through the shared expression helper, which ANDs the predicates, and an ordering
 * is applied last. Within the keyword search the many field matches are ORed together. The query
 * is returned unexecuted, so callers can still page or project it, and the filter's Search text is
 * trimmed in place along the way.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        #region -- Private Methods --
        /// <summary>
        /// Get filter control visit
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private IQueryable<Visit> GetFilterControlVisit(FilterControlVisit filter)
        {
            // A null filter fails before any predicate is built, so the caller gets an
            // ArgumentNullException rather than an empty query.
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            // Every entry becomes its own Where clause, so the order of the entries does not
            // change which visits match.
            List<Expression<Func<Visit, bool>>> queryHandler = new List<Expression<Func<Visit, bool>>>();

            #region -- Filter search Keyword --
            if (!string.IsNullOrWhiteSpace(filter.Search))
            {
                // Trimming writes back into the caller's filter, and the predicates below read
                // filter.Search, so a value of "  Smith " is matched as "Smith".
                filter.Search = filter.Search.Trim();
                // Joining names with a single space lets a typed full name match whichever word
                // order the user used.
                string separator = " ";
                // For a visitor with last name "Doe", first name "John" and no patronymic, the two
                // concatenations are "Doe John " and "John Doe ", so a search for "John Doe"
                // matches through the second. The visitor name parts are coalesced to "" so one
                // null part does not null out the whole string, while host and attendant names are
                // joined as they are. The single-field checks that follow catch a fragment of any
                // one column, such as part of a phone number or a zip code.
                queryHandler.Add(n =>
                (((n.Visitor.LastName ?? "") + separator + (n.Visitor.FirstName ?? "") + separator + (n.Visitor.Patronymic ?? "")).Contains(filter.Search))
                    || (((n.Visitor.FirstName ?? "") + separator + (n.Visitor.LastName ?? "") + separator + (n.Visitor.Patronymic ?? "")).Contains(filter.Search))
                    || ((n.HostFirstName + separator + n.HostLastName).Contains(filter.Search))
                    || ((n.HostLastName + separator + n.HostFirstName).Contains(filter.Search))
                    || ((n.AttendantFirstName + separator + n.AttendantLastName).Contains(filter.Search))
                    || (n.AttendantLastName + separator + n.AttendantFirstName).Contains(filter.Search)
                    || (n.Visitor.LastName).Contains(filter.Search)
                    || (n.Visitor.FirstName).Contains(filter.Search)
                    || (n.Visitor.Patronymic).Contains(filter.Search)
                    || (n.HostFirstName).Contains(filter.Search)
                    || (n.HostLastName).Contains(filter.Search)
                    || (n.AttendantFirstName).Contains(filter.Search)
                    || (n.AttendantLastName).Contains(filter.Search)
                    || (n.Visitor.UniqueID).Contains(filter.Search)
                    || (n.Visitor.DocumentNumber).Contains(filter.Search)
                    || (n.Visitor.Nationality).Contains(filter.Search)
                    || (n.Visitor.CompanyName).Contains(filter.Search)
                    || (n.Visitor.CarLicenceNumber).Contains(filter.Search)
                    || (n.Visitor.StreetHouseNo).Contains(filter.Search)
                    || (n.Visitor.ZipCode).Contains(filter.Search)
                    || (n.Visitor.City).Contains(filter.Search)
                    || (n.Visitor.Country).Contains(filter.Search)
                    || (n.Visitor.PhoneMobile).Contains(filter.Search)
                    || (n.Visitor.Email).Contains(filter.Search)
                    || (n.Location).Contains(filter.Search)
                    || (n.Reason).Contains(filter.Search)
                    || (n.Baggage).Contains(filter.Search)
                    || (n.VisitorHost).Contains(filter.Search)
                    || (n.Notes).Contains(filter.Search)
                    || (n.Visitor.Notes).Contains(filter.Search)
                    || (n.BlacklistReason).Contains(filter.Search)
                    || (n.Visitor.BlacklistReason).Contains(filter.Search)
                );
            }
            #endregion
            #region -- Approve Status --
            // The nullable approve ID on the filter is compared directly, so only visits with
            // exactly that status remain.
            if (filter.StatusApproveID != null)
            {
                queryHandler.Add(n => n.StatusApproveID == filter.StatusApproveID);
            }
            #endregion
            #region -- Filter Blacklisted --
            if (filter.StatusBlacklisted != null)
            {
                // A visit counts as blacklisted only when its visitor is blacklisted and the visit
                // is not exempt, and a null exemption counts as not exempt. For example, a
                // blacklisted visitor with a null exemption yields true, which matches
                // StatusBlacklisted = true and fails StatusBlacklisted = false.
                queryHandler.Add(n => (n.Visitor.IsBlacklist && n.IsExemptBlacklist != true) == filter.StatusBlacklisted);
            }
            #endregion
            #region --- Filter by current login person Id for Host history report ---
            // An empty or null person ID adds no restriction; otherwise only visits whose ACE host
            // person ID equals it remain.
            if (!string.IsNullOrEmpty(filter.CurrentUserPersonID))
            {
                queryHandler.Add(n => n.ACEHostPersonID == filter.CurrentUserPersonID);
            }
            #endregion

            #region --- Filter Enums---
            #region -- Dashboard checkOutStatus --
            // Both dashboard shortcuts apply only when no explicit in/out status is given, because
            // an explicit status is handled separately below. This one keeps visits that are out
            // of the house or in the house.
            if (filter.StatusInOutID == null && filter.IsDashboardCheckOutStatus == true)
            {
                queryHandler.Add(s => s.StatusInOutID == (int)StatusInOutEnum.OutHouse || s.StatusInOutID == (int)StatusInOutEnum.InHouse);
            }
            #endregion
            #region -- Dashboard IsVisitorsExpected --
            // Expected visitors are those still arriving with any approval status except Deny, so
            // waiting and approved visits both count.
            if (filter.StatusInOutID == null && filter.IsVisitorsExpected == true)
            {
                queryHandler.Add(s => s.StatusInOutID == (int)StatusInOutEnum.Arriving
                && s.StatusApproveID != (int)StatusApproveEnum.Deny);
            }
            #endregion
            #region --InOutStatus filter--
            // An explicit in/out status always adds an exact match on StatusInOutID.
            if (filter.StatusInOutID != null)
            {
                queryHandler.Add(n => n.StatusInOutID == filter.StatusInOutID);
            }
            #endregion
            #region -- iconStatus --
            // The icon names are compared exactly, including case, and an unrecognized name falls
            // to the default branch and adds no predicate.
            if (!string.IsNullOrEmpty(filter.IconStatus))
            {
                switch (filter.IconStatus)
                {
                    case "VisitorDenied":
                        queryHandler.Add(n => n.StatusApproveID == (int)StatusApproveEnum.Deny);//Denied
                        break;
                    case "VisitorLeft":
                        queryHandler.Add(n => n.StatusInOutID == (int)StatusInOutEnum.Departured);//CheckedOut
                        break;

                    case "CardOverdue": //Card Overdue
                        // Both times are taken once, when the query is built, and become fixed
                        // values in the predicate. A query enumerated later still measures against
                        // the build moment, not the database clock.
                        var timeNow = (DateTimeOffset.Now);
                        var timeNow24 = (DateTimeOffset.Now).AddHours(-24);

                        // A visit is overdue when its expected departure has passed, or, when it
                        // has no expected departure, when its last card assignment is more than 24
                        // hours old. For example, a card assigned 25 hours ago with no expected
                        // departure passes this test.
                        queryHandler.Add(n => (n.ExpDeparture.HasValue && n.ExpDeparture < timeNow)
                        || (!n.ExpDeparture.HasValue && n.AssignmentLastCardTime.HasValue && n.AssignmentLastCardTime < timeNow24));
                        // On top of the time test, the visit must still hold an active card and be
                        // either in or out of the house.
                        queryHandler.Add(n => n.VisitCards.Any(cc => cc.IsActive) && (n.StatusInOutID == (int)StatusInOutEnum.OutHouse || n.StatusInOutID == (int)StatusInOutEnum.InHouse));
                        break;
                    case "CardAssigned":
                        // CardAssigned mirrors CardOverdue with the comparisons reversed, and it
                        // also uses fixed times from build time.
                        var timeNow2 = (DateTimeOffset.Now);
                        var timeNow242 = (DateTimeOffset.Now).AddHours(-24);

                        // Both comparisons are strict, so a departure or assignment time exactly
                        // equal to the reference moment matches neither this case nor CardOverdue.
                        queryHandler.Add(n => (n.ExpDeparture.HasValue && n.ExpDeparture > timeNow2)
                        || (!n.ExpDeparture.HasValue && n.AssignmentLastCardTime.HasValue && n.AssignmentLastCardTime > timeNow242));
                        queryHandler.Add(n => n.VisitCards.Any(cc => cc.IsActive) && (n.StatusInOutID == (int)StatusInOutEnum.OutHouse || n.StatusInOutID == (int)StatusInOutEnum.InHouse));
                        break;
                    case "VisitorApproved":
                        // Approved means still arriving and explicitly approved.
                        queryHandler.Add(n => n.StatusInOutID == (int)StatusInOutEnum.Arriving && n.StatusApproveID == (int)StatusApproveEnum.Approve);//Approved
                        break;
                    case "VisitorExpected"://Expected
                        // Expected means still arriving and still waiting for approval.
                        queryHandler.Add(n => n.StatusInOutID == (int)StatusInOutEnum.Arriving && n.StatusApproveID == (int)StatusApproveEnum.Waiting);//Pending
                        break;
                    default: break;
                }
            }
            #endregion
            #endregion

            #region -- Filter DateTime  --
            if (filter.ExpArrival != null)
            {
                // Whatever time of day the filter carries, the window runs from that day's
                // midnight, marked as local time, up to but not including the next midnight. Any
                // expected arrival on that local calendar day therefore matches.
                DateTimeOffset from = DateTime.SpecifyKind(filter.ExpArrival.Value.Date, DateTimeKind.Local);
                DateTimeOffset to = from.AddDays(1);

                queryHandler.Add(n => n.ExpArrival >= from && n.ExpArrival < to);
            }
            if (filter.ExpDeparture != null)
            {
                // The expected-departure window is built the same way: a half-open, one-day range
                // starting at local midnight.
                DateTimeOffset from = DateTime.SpecifyKind(filter.ExpDeparture.Value.Date, DateTimeKind.Local);
                DateTimeOffset to = from.AddDays(1);

                queryHandler.Add(n => n.ExpDeparture >= from && n.ExpDeparture < to);
            }
            if (filter.Arrival != null)
            {
                // Unlike the expected-date filters, the kind is not forced to local here, so the
                // offset of from comes from the implicit DateTime conversion and follows whatever
                // kind .Date carries. The range is still a half-open day, [from, from + 1 day).
                DateTimeOffset from = filter.Arrival.Value.Date;
                DateTimeOffset to = from.AddDays(1);

                queryHandler.Add(n => n.Arrival >= from && n.Arrival < to);
            }
            if (filter.Departure != null)
            {
                // The departure window follows the same rule as arrival, with no explicit local
                // kind.
                DateTimeOffset from = filter.Departure.Value.Date;
                DateTimeOffset to = from.AddDays(1);

                queryHandler.Add(n => n.Departure >= from && n.Departure < to);
            }
            #endregion

            #region -- Filter CardNumber --
            // A partial card number matches against active visit cards, and against temporary
            // cards whether or not they are active.
            if (!string.IsNullOrEmpty(filter.CardNumber))
            {
                queryHandler.Add(n => n.VisitCards.Any(cc => cc.IsActive && cc.Card.Number.Contains(filter.CardNumber))
                || n.TempCards.Any(cc => cc.Card.Number.Contains(filter.CardNumber)));
            }
            #endregion

            #region -- Delete Record --
            // This predicate is added unconditionally, so even an otherwise empty filter excludes
            // soft-deleted visits.
            queryHandler.Add(n => !n.IsDelete);
            #endregion
            #region -- Query all data by expressions --
            // AsNoTracking means the visits returned are not tracked by the context, so changes
            // made to them are not picked up by SaveChanges.
            var query = DataByExpressions.GetDataByExpressions(dbContext, queryHandler)
                .AsNoTracking();
            #endregion

            #region -- Sorting --
            // The latest-first flag overrides any chosen field and sorts by most recent update.
            if (filter.IsLatestSort == true)
            {
                query = query.OrderByDescending(d => d.UpdateDate);
            }
            else
            {
                // A null field name becomes "" and falls to the default order, and lowercasing
                // makes "ExpArrival" and "exparrival" equivalent. DirectSorting == true gives
                // descending order for status, the four date fields and card numbers, but
                // ascending order for name, host, approvedeny, visitorid, reason and companyname.
                switch ((filter.SortFieldName ?? "").ToLower())
                {

                    case "status":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderByDescending(d => d.StatusInOutID);
                        }
                        else
                        {
                            query = query.OrderBy(d => d.StatusInOutID);
                        }
                        break;
                    case "name":
                        if (filter.DirectSorting == true)
                        {
                            // Null first names sort as empty strings, and ties on first name are
                            // broken by last name in the same direction.
                            query = query.OrderBy(d => d.Visitor.FirstName ?? "").ThenBy(d => d.Visitor.LastName);
                        }
                        else
                        {
                            query = query.OrderByDescending(d => d.Visitor.FirstName ?? "").ThenByDescending(d => d.Visitor.LastName);
                        }
                        break;
                    case "host":
                        if (filter.DirectSorting == true)
                        {
                            // Hosts follow the same pattern as visitor names: first name with null
                            // as "", then last name.
                            query = query.OrderBy(d => d.HostFirstName ?? "").ThenBy(d => d.HostLastName);
                        }
                        else
                        {
                            query = query.OrderByDescending(d => d.HostFirstName ?? "").ThenByDescending(d => d.HostLastName);
                        }
                        break;
                    case "exparrival":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderByDescending(d => d.ExpArrival);
                        }
                        else
                        {
                            query = query.OrderBy(d => d.ExpArrival);
                        }
                        break;
                    case "expdeparture":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderByDescending(d => d.ExpDeparture);
                        }
                        else
                        {
                            query = query.OrderBy(d => d.ExpDeparture);
                        }
                        break;
                    case "arrival":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderByDescending(d => d.Arrival);
                        }
                        else
                        {
                            query = query.OrderBy(d => d.Arrival);
                        }
                        break;
                    case "departure":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderByDescending(d => d.Departure);
                        }
                        else
                        {
                            query = query.OrderBy(d => d.Departure);
                        }
                        break;
                    case "cardnumbers":
                        if (filter.DirectSorting == true)
                        {
                            // The sort key is the number of one active card per visit, and a visit
                            // with no active card gets a null key.
                            query = query.OrderByDescending(d => // not accurate but enough
                                d.VisitCards.Where(c => c.IsActive).Select(c => c.Card.Number)
                                .FirstOrDefault()
                                );
                        }
                        else
                        {
                            query = query.OrderBy(d => // not accurate but enough
                                d.VisitCards.Where(c => c.IsActive).Select(c => c.Card.Number)
                                .FirstOrDefault()
                                );
                        }
                        break;
                    case "approvedeny":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderBy(d => d.StatusApproveID);
                        }
                        else
                        {
                            query = query.OrderByDescending(d => d.StatusApproveID);
                        }
                        break;
                    case "visitorid":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderBy(d => d.Visitor.UniqueID);
                        }
                        else
                        {
                            query = query.OrderByDescending(d => d.Visitor.UniqueID);
                        }
                        break;
                    case "reason":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderBy(d => d.Reason);
                        }
                        else
                        {
                            query = query.OrderByDescending(d => d.Reason);
                        }
                        break;
                    case "companyname":
                        if (filter.DirectSorting == true)
                        {
                            query = query.OrderBy(d => d.Visitor.CompanyName);
                        }
                        else
                        {
                            query = query.OrderByDescending(d => d.Visitor.CompanyName);
                        }
                        break;

                    default:
                        // visit time is not accurate, but enough for sorting
                        query = query.OrderByDescending(d => (d.Arrival ?? d.ExpArrival) ?? d.CreationDate);
                        break;
                }
            }
            #endregion

            // The ordered query is still unexecuted, so paging or counting by the caller runs as a
            // single database query.
            return query;
        }
        #endregion
    }
}
