/*
 * Builds the visitor dashboard summary from visit records that are not deleted, measured against a
 * building capacity supplied by the caller. DashboardAsync runs five count queries over one shared
 * projection, using today's local calendar day and the current local time as windows. It then
 * turns those counts into fact, plan and percent figures. Any exception is logged and returned as
 * a failure result instead of being thrown.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;

public partial class VisitService : BaseService<VisitService>, IVisitService
{
    #region Dashboard

    public async Task<ResultModel<DashboardSummary>> DashboardAsync(int buildingCapacity)
    {
        try
        {
            // A capacity of zero or less hides the dashboard, and this check also keeps the later
            // division by buildingCapacity from dividing by zero.
            if (buildingCapacity <= 0)
            {
                return ResultModel<DashboardSummary>.SuccessModelResult(new DashboardSummary()
                {
                    ShowDashboard = false
                }, ErrorCode.NoError);
            }

            // Today's window runs from local midnight up to, but not including, the next midnight.
            // The 24-hour cutoff applies only to visits that have no expected departure.
            DateTimeOffset startDay = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Local);
            var endDay = startDay.AddDays(1);
            DateTimeOffset now = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Local);
            var timeMoreThan24Hours = now.AddHours(-24);

            // This projection is only a query, so each CountAsync below runs it again against the
            // database with its own filters.
            var visits = dbContext.Visits
                .Where(v => !v.IsDelete)
                .Include(c => c.VisitCards)
                .Select(v => new { v.StatusInOutID, v.ExpArrival, v.ExpDeparture, v.Arrival, v.Departure, v.StatusApproveID, v.VisitCards, v.AssignmentLastCardTime });

            int visitorCurrent = await visits
                .Where(s => s.StatusInOutID == (int)StatusInOutEnum.InHouse
                            || s.StatusInOutID == (int)StatusInOutEnum.OutHouse)
                .CountAsync();

            int visitExpected = await visits
                .Where(s => s.StatusInOutID == (int)StatusInOutEnum.Arriving
                            && s.StatusApproveID != (int)StatusApproveEnum.Deny)
                .Where(s => s.ExpArrival >= startDay && s.ExpArrival < endDay)
                .CountAsync();

            int checkout = await visits
                .Where(s => s.StatusInOutID == (int)StatusInOutEnum.InHouse
                            || s.StatusInOutID == (int)StatusInOutEnum.OutHouse)
                .Where(s => s.ExpDeparture >= startDay && s.ExpDeparture < endDay)
                .CountAsync();

            // This counts visits that actually departed today, while checkout counts visitors
            // still on site who are due to leave today.
            int expectedCheckout = await visits
                .Where(s => s.StatusInOutID == (int)StatusInOutEnum.Departured
                            && s.Departure.HasValue)
                .Where(s => s.Departure >= startDay && s.Departure < endDay)
                .CountAsync();

            // A visitor is overdue when they hold an active card and either passed their expected
            // departure, or have none and received their last card more than 24 hours ago.
            int pastExpDepartureVisitor = await visits
                .Where(s => s.VisitCards.Any(cc => cc.IsActive) &&
                                (s.StatusInOutID == (int)StatusInOutEnum.InHouse
                                || s.StatusInOutID == (int)StatusInOutEnum.OutHouse))
                .Where(s =>
                        (s.ExpDeparture.HasValue &&
                        s.ExpDeparture < now) ||
                        (!s.ExpDeparture.HasValue &&
                        s.AssignmentLastCardTime.HasValue &&
                        s.AssignmentLastCardTime < timeMoreThan24Hours))
                .CountAsync();

            // Free room is capacity minus visitors on site. For example, capacity 50 with 40 on
            // site and 5 expected gives plan 10 and 5*100/10 = 50 percent.
            int visitorCapacity = buildingCapacity - visitorCurrent;
            int visitorEexpectedPercent = 0;
            if (visitorCapacity <= 0)
            {
                visitorCapacity = 0;
                visitorEexpectedPercent = 100;
            }
            else
            {
                // Integer division truncates, and the result can exceed 100 when more visitors are
                // expected than there is free room.
                visitorEexpectedPercent = (visitExpected * 100) / visitorCapacity;
            }

            // Check-out progress is departed over departed plus still due. For example, 3 departed
            // and 1 due gives 3*100/4 = 75, and zero for both gives 0.
            return ResultModel<DashboardSummary>.SuccessModelResult(new DashboardSummary()
            {
                ShowDashboard = true,

                ExpectedVisitorsFact = visitExpected,
                ExpectedVisitorsPlan = visitorCapacity,
                ExpectedVisitorsPercent = visitorEexpectedPercent,

                InHouseVisitorsFact = visitorCurrent,
                InHouseVisitorsPlan = buildingCapacity,
                InHouseVisitorsPercent = visitorCurrent * 100 / buildingCapacity,

                CheckOutVisitorsFact = expectedCheckout,
                CheckOutVisitorsPlan = checkout + expectedCheckout,
                CheckOutVisitorsPercent = checkout + expectedCheckout > 0 ? (expectedCheckout * 100 / (checkout + expectedCheckout)) : 0,

                PastExpDepartureVisitorsFact = pastExpDepartureVisitor
            }, ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<DashboardSummary>.FailureModelResult(ErrorCode.GeneralException, new string[] { ex.Message });
        }
    }
    #endregion
}
