/*
 * Checks whether a visit being created or edited clashes with the same visitor's other non-deleted
 * visits, and if none clash returns a summary of the visitor. CheckDuplicatesAsync loads those
 * visits once, then filters them in memory with IsOtherVisit plus IsOverlappingVisit, and only if
 * none overlap, with IsSameDayVisit. Clashes come back as a failure result whose Model lists them.
 * With no clash, the visitor summary can include the nearest visit not yet arrived. Exceptions are
 * logged and returned as a GeneralException failure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        public async Task<ResultModel<DuplicateVisit>> CheckDuplicatesAsync(VisitEdit model)
        {
            try
            {
                if (string.IsNullOrEmpty(model.VisitorUniqueID))
                {
                    return ResultModel<DuplicateVisit>.SuccessModelResult(null, ErrorCode.NoError);
                }

                // VisitID is cast to Guid? so this anonymous type matches the entry built from
                // model.VisitID and appended below; List.Add needs identical property types.
                var visits = await dbContext.Visits
                    .Where(v => v.Visitor.UniqueID == model.VisitorUniqueID && !v.IsDelete)
                    .Select(v => new
                    {
                        v.ExpArrival,
                        v.ExpDeparture,
                        v.Arrival,
                        v.Departure,
                        v.Visitor.ActiveVisitID,
                        VisitID = (Guid?)v.VisitID,
                        v.VisitorID,
                        v.Visitor.ACEVisitorID,
                        v.CreationDate
                    })
                    .ToListAsync();

                if (!visits.Any())
                {
                    return ResultModel<DuplicateVisit>.SuccessModelResult(null, ErrorCode.NoError);
                }

                // The time checks run only when the model has a planned time, because
                // IsOverlappingVisit and IsSameDayVisit read the model's time with .Value.
                if (model.ExpArrival.HasValue || model.ExpDeparture.HasValue)
                {
                    var overlappingVisits = visits
                        .Where(x => IsOtherVisit(model, x.VisitID))
                        .Where(x => IsOverlappingVisit(model, x.ExpArrival, x.ExpDeparture));

                    // An overlap takes precedence, so the same-day test is reached only when no
                    // visit overlaps.
                    if (overlappingVisits.Any())
                    {
                        var duplicate = new DuplicateVisit
                        {
                            Duplicates = overlappingVisits.Select(ex => new VisitShort
                            {
                                ExpArrivalOffset = ex.ExpArrival,
                                ExpDepartureOffset = ex.ExpDeparture,
                                VisitID = ex.VisitID
                            }).ToList()
                        };
                        // The failure carries no messages; callers tell a clash apart from an
                        // error by the Model holding the duplicates.
                        var failure = ResultModel<DuplicateVisit>.FailureModelResult(Array.Empty<string>());
                        failure.Model = duplicate;
                        return failure;
                    }

                    // For example, a stored visit from 09:00 to 10:00 and a model from 14:00 to
                    // 15:00 on the same local date do not overlap but still count as a clash here.
                    var sameDayVisits = visits
                        .Where(x => IsOtherVisit(model, x.VisitID))
                        .Where(x => IsSameDayVisit(model, x.ExpArrival, x.ExpDeparture));

                    if (sameDayVisits.Any())
                    {
                        var duplicate = new DuplicateVisit
                        {
                            Duplicates = sameDayVisits.Select(ex => new VisitShort
                            {
                                ExpArrivalOffset = ex.ExpArrival,
                                ExpDepartureOffset = ex.ExpDeparture,
                                VisitID = ex.VisitID
                            }).ToList()
                        };
                        var failure = ResultModel<DuplicateVisit>.FailureModelResult(Array.Empty<string>());
                        failure.Model = duplicate;
                        return failure;
                    }
                }

                Guid? nearestVisitID = null;

                // The nearest visit is sought only when the visitor has no active visit; visitor
                // fields are read from the first row.
                if (!visits[0].ActiveVisitID.HasValue)
                {
                    var currentTime = DateTimeOffset.Now;
                    // These are captured before filtering because the filter can empty the list,
                    // such as when the only stored visit is the one being edited. Appending the
                    // model entry keeps visits[0] valid at the return.
                    var activeVisitID = visits[0].ActiveVisitID;
                    var visitorID = visits[0].VisitorID;
                    var aceVisitorID = visits[0].ACEVisitorID;

                    visits = visits.Where(x => IsOtherVisit(model, x.VisitID)).ToList();
                    // The model joins as a candidate with no arrival and a creation time of now,
                    // so it competes for nearest.
                    visits.Add(new
                    {
                        ExpArrival = model.ExpArrival,
                        ExpDeparture = model.ExpDeparture,
                        Arrival = (DateTimeOffset?)null,
                        Departure = (DateTimeOffset?)null,
                        ActiveVisitID = activeVisitID,
                        VisitID = model.VisitID,
                        VisitorID = visitorID,
                        ACEVisitorID = aceVisitorID,
                        CreationDate = currentTime
                    });

                    // For example, at 12:00 a stored visit expected at 09:00 is 3 hours away and a
                    // model expected at 13:00 is 1 hour away, so the model wins. A new model has
                    // no id, so nearestVisitID is then null.
                    var nearest = visits
                        .Where(d => !d.Arrival.HasValue)
                        .Select(vv => new
                        {
                            vv.VisitID,
                            Time = Math.Abs((currentTime - (vv.ExpArrival ?? vv.ExpDeparture ?? vv.CreationDate)).Ticks)
                        })
                        .OrderBy(t => t.Time)
                        .FirstOrDefault();

                    nearestVisitID = nearest?.VisitID;
                }

                return ResultModel<DuplicateVisit>.SuccessModelResult(new DuplicateVisit
                {
                    Visitor = new VisitorShort
                    {
                        ActiveVisitID = visits[0].ActiveVisitID,
                        VisitorID = visits[0].VisitorID,
                        ACEVisitorID = visits[0].ACEVisitorID,
                        NearestVisitID = nearestVisitID
                    }
                }, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                ((ILogger)Logger).LogError(ex, ex.Message);
                return ResultModel<DuplicateVisit>.FailureModelResult(ErrorCode.GeneralException, new string[] { ex.Message });
            }
        }
            /// <summary>A stored visit other than the one being edited (a new visit has no id yet).</summary>
        private static bool IsOtherVisit(VisitEdit model, Guid? visitID)
        {
            // With no model id, as for a new visit, every stored visit counts as other.
            return !model.VisitID.HasValue || visitID != model.VisitID;
        }

        /// <summary>
        /// The planned times overlap. A visit with only one planned time stands for that moment.
        /// </summary>
        private static bool IsOverlappingVisit(VisitEdit model, DateTimeOffset? expArrival, DateTimeOffset? expDeparture)
        {
            // For example, a stored visit 10:00–12:00 and a model 11:00–13:00 overlap since 11<12
            // and 10<13; a model 12:00–13:00 only touches it and does not overlap.
            var start = expArrival ?? expDeparture;
            if (!start.HasValue)
                return false;
            var end = expDeparture ?? expArrival;
            // Safe only under the caller's check that the model has at least one planned time.
            var modelStart = (model.ExpArrival ?? model.ExpDeparture).Value;
            var modelEnd = (model.ExpDeparture ?? model.ExpArrival).Value;
            return modelStart < end && start < modelEnd;
        }

        /// <summary>The visits are planned for the same local day.</summary>
        private static bool IsSameDayVisit(VisitEdit model, DateTimeOffset? expArrival, DateTimeOffset? expDeparture)
        {
            var start = expArrival ?? expDeparture;
            // Both times are converted to the server's local zone before their dates are compared.
            return start.HasValue && start.Value.ToLocalTime().Date == (model.ExpArrival ?? model.ExpDeparture).Value.ToLocalTime().Date;
        }
    }
}
