/*
 * Edits a visit only if its expected arrival and departure do not clash with any other visit. All
 * visits are loaded and compared in memory. With no clash, the edit goes to Save, and on success
 * the inviter is e-mailed. Save and e-mail failures are only logged as warnings. On a clash,
 * nothing is saved, and the clashing visit whose time is nearest to now is returned for display.
 */
using Microsoft.EntityFrameworkCore;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// Success with a null Result means the edit was saved. Failure with Result set means a
        /// clash, and failure with only Message set means a save error or exception.
        /// </summary>
        public async Task<ResultModel<DuplicateVisit>> Edit(VisitEdit model)
        {
            var result = new ResultModel<DuplicateVisit>();
            try
            {
                // Taken once so that every distance below is measured from the same instant.
                var now = DateTimeOffset.Now;

                // Every visit row is fetched, reduced to these fields, and then filtered in memory
                // by the overlap tests below.
                var visits = await Context.Visit
                     .Select(m => new { m.VisitID, m.Visitor.FirstName, m.Visitor.LastName, m.Visitor.MobilePhone, m.ExpArrival, m.ExpDeparture, m.CreationDate }).ToListAsync();

                // Another visit clashes if the new arrival equals its arrival, or falls between
                // its arrival and departure inclusive; the same test runs for the new departure,
                // and a visit lying wholly inside the new times clashes too. Any comparison with
                // a null time is false, so visits missing either time never clash by range.
                var duplicate = visits.Where(v => v.VisitID != model.VisitID).Any(d => (model.ExpArrival == d.ExpArrival && model.ExpArrival.HasValue) || (d.ExpArrival <= model.ExpArrival && d.ExpDeparture >= model.ExpArrival))
                    || visits.Where(v => v.VisitID != model.VisitID).Any(d => (model.ExpDeparture == d.ExpDeparture && model.ExpDeparture.HasValue) || (d.ExpArrival <= model.ExpDeparture && d.ExpDeparture >= model.ExpDeparture))
                    || visits.Where(v => v.VisitID != model.VisitID).Any(d => model.ExpArrival <= d.ExpArrival && model.ExpDeparture >= d.ExpDeparture);

                if (!duplicate)
                {
                    // The e-mail is attempted only after a successful save.
                    var saveResult = await Save(model);
                    result.Success = saveResult.Success;
                    result.Message = saveResult.Message;

                    if (result.Success)
                    {
                        // A null VisitID is passed as 0. A failed e-mail does not change Success.
                        var resultSendEmailToInviter = await SendEmailToInviter(model.VisitID.GetValueOrDefault());

                        if (!resultSendEmailToInviter.Success && _log.IsEnabled(LogLevel.Warning))
                        {
                            _log.LogWarning(resultSendEmailToInviter.Message);
                        }
                    }
                    else
                    {
                        if (_log.IsEnabled(LogLevel.Warning))
                        {
                            _log.LogWarning(result.Message);
                        }
                    }
                }
                else
                {
                    // The same clash conditions are repeated in one filter, so First always finds
                    // a match here. Distance is the absolute tick gap between now and the visit's
                    // arrival, falling back to departure and then creation date. For example, a
                    // clash arriving in two hours loses to one that arrived thirty minutes ago.
                    var closesetInDistance = visits.Where(v => v.VisitID != model.VisitID)
                        .Where(d => (model.ExpArrival == d.ExpArrival && model.ExpArrival.HasValue) || (d.ExpArrival <= model.ExpArrival && d.ExpDeparture >= model.ExpArrival) || (model.ExpDeparture == d.ExpDeparture && model.ExpDeparture.HasValue) || (d.ExpArrival <= model.ExpDeparture && d.ExpDeparture >= model.ExpDeparture) || (model.ExpArrival <= d.ExpArrival && model.ExpDeparture >= d.ExpDeparture))
                        .Select(vv => new { vv.VisitID, Distance = Math.Abs((now - (vv.ExpArrival ?? vv.ExpDeparture ?? vv.CreationDate)).Ticks) })
                        .OrderBy(m => m.Distance)
                        .First();

                    // Looks up the chosen ID again to get the visitor's name and phone.
                    var closestVisit = visits.First(m => m.VisitID == closesetInDistance.VisitID);

                    // Message stays unset here, and Result carries the clashing visit's details.
                    result.Success = false;

                    result.Result = new DuplicateVisit()
                    {
                        Last = closestVisit.LastName,
                        MobilePhone = closestVisit.MobilePhone,
                        ExpArrival = closestVisit.ExpArrival,
                        ExpDeparture = closestVisit.ExpDeparture,
                        First = closestVisit.FirstName
                    };
                }
            }
            catch (Exception e)
            {
                result.Success = false;

                // The exception text is returned to the caller, and the full exception is logged
                // when Error logging is enabled.
                result.Message = e.Message;

                if (_log.IsEnabled(LogLevel.Error))
                {
                    _log.LogError(e, result.Message);
                }
            }

            return result;
        }
    }
}
