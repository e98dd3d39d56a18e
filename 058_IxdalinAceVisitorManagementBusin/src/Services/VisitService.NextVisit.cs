/*
 * Picks the visit to present as a visitor's next one. It loads the visitor's visits that fall in
 * today's window, are not deleted, have not had the retention policy applied and have no recorded
 * arrival. It orders them by their latest known time and returns the full visit for the first one
 * that has not yet passed. When nothing qualifies it falls back to GetVisitorAsync, and any
 * exception is logged and returned as a GeneralException failure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// GetNextVisitAsync
        /// </summary>
        public async Task<ResultModel<VisitFull>> GetNextVisitAsync(AceVisitor aceVisitor)
        {
            try
            {
                var now = DateTimeOffset.Now;
                // The window is widened by an hour on each side: if today starts at 00:00, it runs
                // from 23:00 the evening before to 01:00 after the next midnight.
                var from = (DateTimeOffset)DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Local);
                var to = from.AddDays(1).AddHours(1);
                from = from.AddHours(-1);

                // Only times and IDs are read here; the full visit is loaded later through
                // GetAsync for the single chosen ID.
                var visitUniqueIds = await dbContext.Visits
                                                .Where(v => v.Visitor.UniqueID == aceVisitor.VisitorUniqueID
                                                        && !v.IsDelete
                                                        && !v.WasAppliedRetentionPolicy
                                                        && v.Arrival.HasValue == false
                                                        && ((v.ExpArrival.HasValue && v.ExpArrival >= from && v.ExpArrival < to) ||
                                                            (v.ExpDeparture.HasValue && v.ExpDeparture >= from && v.ExpDeparture < to) ||
                                                            (!v.ExpArrival.HasValue && !v.ExpDeparture.HasValue && v.CreationDate >= from && v.CreationDate < to)))
                                                .Select(v => new { v.ExpDeparture, v.ExpArrival, v.CreationDate, v.VisitID }).ToListAsync();

                if (!visitUniqueIds.Any())
                {
                    return await GetVisitorAsync(aceVisitor);
                }

                // The sort key falls back from expected departure to expected arrival to creation
                // date, so the earliest-ending visit is tried first.
                var orderedVisits = visitUniqueIds.OrderBy(v => v.ExpDeparture ?? v.ExpArrival ?? v.CreationDate).ToList();

                Guid? latestVisitUniqueId = null;

                foreach (var visit in orderedVisits)
                {
                    // A visit with an expected departure qualifies only while that departure is
                    // still ahead; its arrival time is not consulted.
                    if (visit.ExpDeparture.HasValue)
                    {
                        if (visit.ExpDeparture >= now)
                        {
                            latestVisitUniqueId = visit.VisitID;
                            break;
                        }
                    }
                    else if (visit.ExpArrival.HasValue && visit.ExpArrival.Value.AddHours(1) >= now)
                    {
                        // Visits with only an expected arrival stay eligible for an hour after it,
                        // e.g. 09:00 qualifies until 10:00; visits with neither time get the same
                        // grace from their creation date.
                        latestVisitUniqueId = visit.VisitID;
                        break;
                    }
                    else if (!visit.ExpArrival.HasValue && !visit.ExpDeparture.HasValue && visit.CreationDate.AddHours(1) >= now)
                    {
                        latestVisitUniqueId = visit.VisitID;
                        break;
                    }
                }

                if (latestVisitUniqueId.HasValue)
                {
                    return await GetAsync(latestVisitUniqueId.Value);
                }
                else
                {
                    // Reached when every visit in the window has already passed.
                    return await GetVisitorAsync(aceVisitor);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitFull>.FailureModelResult(ErrorCode.GeneralException, new string[] { ex.Message });
            }
        }
    }
}
