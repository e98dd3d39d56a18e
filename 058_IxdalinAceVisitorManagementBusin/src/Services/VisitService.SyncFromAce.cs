/*
 * Reconciles a batch of visitor updates from ACE with the local visitor and visit records, and
 * reports what the caller still has to do. Records are grouped by ACE visitor ID and matched to
 * local visitors, whose active visits and cards are loaded up front. A matched visitor with a
 * person class has the ACE data applied by updateActiveVisitFromACE to its active visit, or to the
 * visit closest to the ACE arrival day. A matched visitor without a person class is deleted.
 * Records still needing work are returned in NeedToCreateVisits, and NeedRefreshUI flags any
 * change.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Dynamic;
using Microsoft.IdentityModel.Tokens;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Extensions.Options;
using Ixdalin.Ace.VisitorManagement.Common;
using Microsoft.AspNetCore.Http;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Drawing.Imaging;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Ixdalin.Ace.VisitorManagement.Data;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// Only the first record of each group drives the decisions; the whole group is returned
        /// only when no visit can be found for a card holder.
        /// </summary>
        public async Task<ResultSyncDataFromACE?> SyncDataFromACEAsync(List<AceUpdateVisitor> data)
        {
            var visitorIDs = data.Select(v => v.ACEVisitorID).Distinct().ToList();
            var visitors = await dbContext.Visitors.Where(v => visitorIDs.Contains(v.ACEVisitorID)).ToListAsync();

            var activeVisitIDs = visitors.Select(v => v.ActiveVisitID).Distinct().ToList();
            var visits = await dbContext.Visits.Where(v => activeVisitIDs.Contains(v.VisitID))
                        .Include(c => c.VisitCards).ThenInclude(c => c.Card)
                        .ToListAsync();

            var resultSyncDataFromACE = new ResultSyncDataFromACE { };

            foreach (var ace in data.GroupBy(rr => rr.ACEVisitorID))
            {
                var visitorAce = ace.First();
                // If several local visitors share an ACE ID, only the first one found is handled.
                var visitor = visitors.Where(v => v.ACEVisitorID == visitorAce.ACEVisitorID).FirstOrDefault();
                bool needRefreshUI = false;

                if (visitor != null)
                {
                    // True when ACE reports the same last-update date as stored, so the record is
                    // not queued for the caller even if its visit was updated.
                    var dateUpdated = visitorAce.DateLastUpdate == visitor.ACEUpdateDate;
                    
                    if (!string.IsNullOrEmpty(visitorAce.PERSCLASSID))
                    {
                        var visit = visits.Where(v => v.VisitID == visitor.ActiveVisitID).FirstOrDefault();
                        if (visitor.ActiveVisitID != null && visit != null)
                        {
                            needRefreshUI = await updateActiveVisitFromACE(ace, visit); ;
                            // When the update changed the visit and its status is 3, the visitor
                            // no longer keeps it as active, yet it is still reported through
                            // visitorAce.ActiveVisitID.
                            if (needRefreshUI && visit.StatusInOutID == 3)
                            {
                                if (visitor.ActiveVisitID != null)
                                {
                                    visitor.ActiveVisitID = null;
                                }
                            }

                            visitorAce.ActiveVisitID = visit.VisitID;

                            if (!dateUpdated)
                            {
                                resultSyncDataFromACE.NeedToCreateVisits.Add(visitor.VisitorID, new List<AceUpdateVisitor> { visitorAce });
                                resultSyncDataFromACE.NeedRefreshUI = true;
                            }
                        }
                        else if (string.IsNullOrEmpty(visitorAce.CARDID))
                        {
                            // There is no active visit and no card, so the caller is told to
                            // update only personal data.
                            visitorAce.IsUpdateOnlyPersonalData = true;

                            if (!dateUpdated)
                            {
                                resultSyncDataFromACE.NeedToCreateVisits.Add(visitor.VisitorID, new List<AceUpdateVisitor> { visitorAce });
                                resultSyncDataFromACE.NeedRefreshUI = true;
                            }
                            // Skips the save below, since this branch changes no entity.
                            continue;
                        }
                        else
                        {

                            // ARRIVALDATE must have a value here. The search covers the local
                            // calendar day: an arrival at 14:30 gives from as 00:00 that day and
                            // to as 00:00 the next day.
                            DateTimeOffset from = DateTime.SpecifyKind(visitorAce.ARRIVALDATE!.Value.Date, DateTimeKind.Local);
                            var to = from.AddDays(1);

                            
                                // A visit matches if its actual arrival falls in the day (next
                                // midnight included), or its expected arrival or departure falls
                                // in the day, or both expected times equal those from ACE. Deleted
                                // and retention-processed visits are excluded.
                                var lookforVisit = await dbContext.Visits.Where(v => v.VisitorID == visitor.VisitorID && !v.IsDelete && !v.WasAppliedRetentionPolicy &&
                                    ((v.Arrival.HasValue && v.Arrival >= from && v.Arrival <= to) || (v.ExpArrival.HasValue && v.ExpArrival >= from && v.ExpArrival < to) || (v.ExpDeparture.HasValue && v.ExpDeparture >= from && v.ExpDeparture < to) || (v.ExpDeparture == visitorAce.DEPARTEXPECTED && v.ExpArrival == visitorAce.ARRIVALEXPECTED)))
                                    .Include(c => c.VisitCards).ThenInclude(c => c.Card)
                                    .ToListAsync();

                                if (lookforVisit.Count == 0)
                                {
                                    // When nothing matches the day, fall back to undeleted visits
                                    // that have no actual or expected times set.
                                    lookforVisit = await dbContext.Visits.Where(v => v.VisitorID == visitor.VisitorID && !v.IsDelete && !v.WasAppliedRetentionPolicy && (!v.Arrival.HasValue && !v.Departure.HasValue && !v.ExpDeparture.HasValue && !v.ExpArrival.HasValue))
                                        .Include(c => c.VisitCards).ThenInclude(c => c.Card)
                                        .ToListAsync();
                                }

                                // Ranks by distance from the day's start, using expected arrival
                                // first and actual arrival otherwise; visits with neither score 0
                                // and come first. With from at 00:00, a visit expected at 09:00
                                // scores 9 hours, while one that arrived at 02:00 with no expected
                                // time scores 2 hours and is chosen.
                                var findClosetVisit = lookforVisit.OrderBy(x => Math.Abs(x.ExpArrival.HasValue ? (x.ExpArrival.Value - from).Ticks : x.Arrival.HasValue ? (x.Arrival.Value - from).Ticks : 0))
                                    .FirstOrDefault(); ;

                                if (findClosetVisit != null)
                                {
                                    needRefreshUI = await updateActiveVisitFromACE(ace, findClosetVisit);

                                    visitor.ActiveVisitID = findClosetVisit.VisitID;
                                    visitorAce.ActiveVisitID = visitor.ActiveVisitID;

                                    if (!dateUpdated)
                                    {
                                        resultSyncDataFromACE.NeedToCreateVisits.Add(visitor.VisitorID, new List<AceUpdateVisitor> { visitorAce });
                                        resultSyncDataFromACE.NeedRefreshUI = true;
                                    }
                                }
                                else
                                {
                                    // No visit exists to update, so every record in the group is
                                    // returned for visit creation, whatever dateUpdated is.
                                    resultSyncDataFromACE.NeedToCreateVisits.Add(visitor.VisitorID, ace.ToList());
                                    resultSyncDataFromACE.NeedRefreshUI = true;
                                }
                            
                        }

                        if (needRefreshUI)
                        {
                            // This save also writes the ActiveVisitID changes made above. When no
                            // update is reported, those edits stay tracked until a later save on
                            // the same context.
                            await dbContext.SaveChangesAsync(); ;
                            resultSyncDataFromACE.NeedRefreshUI = true;
                        }
                    }
                    else
                    {
                        if (visitor.IsDelete)
                            continue;

                        // The active-visit link is cleared before the visitor is deleted, because
                        // ACE no longer gives it a person class.
                        visitor.ActiveVisitID = null;

                        await DeleteVisitorAsync(visitor.VisitorID, "");
                        resultSyncDataFromACE.NeedRefreshUI = true;
                    }
                } else if(!string.IsNullOrEmpty(visitorAce.PERSCLASSID) && !string.IsNullOrEmpty(visitorAce.CARDID))
                {
                    // Unknown visitors with both a person class and a card are appended to the
                    // list held under Guid.Empty, which all such visitors share. Records that lack
                    // either value are ignored.
                    resultSyncDataFromACE.NeedToCreateVisits[Guid.Empty].AddRange(ace.ToList());
                    resultSyncDataFromACE.NeedRefreshUI = true;
                }
            }
            return resultSyncDataFromACE;
        }
    }
}
