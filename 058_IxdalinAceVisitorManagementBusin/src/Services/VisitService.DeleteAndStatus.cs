/*
 * Soft-deletes visits and visitors, removes temporary cards, applies a stored
 * check-in-without-card flag and sets approval status, all through the dbContext shared by the
 * partial VisitService. Each public method loads its target by id together with the related
 * collections it will touch, and returns a failure with IsNotFound set when the row is missing. It
 * then changes the tracked entities and persists them with SaveChangesAsync. Exceptions are logged
 * and returned as a GeneralException failure instead of being rethrown. The two status methods
 * query the visit again after saving and project it to VisitShort, so the caller sees the stored
 * values.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// Soft-deletes a visit, hard-deletes its temp cards, deactivates its visit cards and
        /// clears the visitor's active-visit pointer if it points here. Calling it on a visit that
        /// is already deleted skips the first block but still deactivates any cards left active.
        /// </summary>
        public async Task<ResultModel> DeleteAsync(Guid visitId, string userID)
        {
            try
            {
                // VisitCards, TempCards and Visitor are loaded up front because every later step
                // reads one of them.
                var item = await dbContext.Visits
                    .Include(c => c.VisitCards)
                    .Include(c => c.TempCards)
                    .Include(v => v.Visitor)
                    .Where(v => v.VisitID == visitId)
                    .FirstOrDefaultAsync();

                if (item == null)
                {
                    var msg = $"Visit {visitId} not found";
                    Logger.LogInformation(msg);
                    var rm = ResultModel<Guid?>.FailureModelResult(ErrorCode.GeneralException, msg);
                    // IsNotFound lets callers tell a missing visit from other failures that share
                    // the GeneralException code.
                    rm.IsNotFound = true;
                    return rm;
                }

                // The guard keeps the first deletion's user and time when the visit is already
                // flagged.
                if (!item.IsDelete)
                {
                    item.IsDelete = true;
                    item.DeletedUserID = userID;
                    item.DeletedDate = DateTimeOffset.UtcNow;
                    item.UpdateDate = DateTimeOffset.UtcNow;

                    // Temp cards are removed as rows rather than flagged, so they are gone once
                    // this save completes.
                    dbContext.TempCards.RemoveRange(item.TempCards);

                    // This save commits the deletion on its own, so it stays in place even if the
                    // later card save throws.
                    await dbContext.SaveChangesAsync();
                }

                // A single active card is enough to enter the loop, which then sets every card
                // inactive.
                if (item.VisitCards.Any(vv => vv.IsActive))
                {
                    foreach (var card in item.VisitCards)
                    {
                        card.IsActive = false;
                    }
                    // The pointer is cleared only when it names this visit, so another active
                    // visit of the same visitor is left alone.
                    if (item.Visitor.ActiveVisitID == item.VisitID)
                    {
                        item.Visitor.ActiveVisitID = null;
                    }
                    await dbContext.SaveChangesAsync();
                }

                return ResultModel.SuccessResult();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Soft-deletes a visitor and all of its visits and deactivates their visit cards. It also
        /// collects the ACE ids of mobile-access cards, both visit and temp, into the returned
        /// VisitorDelete. A visitor with an active visit is refused.
        /// </summary>
        public async Task<ResultModel<VisitorDelete>> DeleteVisitorAsync(Guid visitorId, string userID)
        {
            try
            {
                var result = new VisitorDelete();
                // Visits is included twice because each ThenInclude chain loads one branch: visit
                // cards with their Card, and temp cards with their Card. Card is needed for
                // CardTypeID and ACECardID.
                var item = await dbContext.Visitors
                    .Include(s => s.Visits)
                        .ThenInclude(c => c.VisitCards)
                        .ThenInclude(c => c.Card)
                    .Include(s => s.Visits)
                        .ThenInclude(c => c.TempCards)
                        .ThenInclude(c => c.Card)
                    .Where(v => v.VisitorID == visitorId)
                    .FirstOrDefaultAsync();

                if (item == null)
                {
                    var msg = $"Visitor {visitorId} not found";
                    Logger.LogInformation(msg);
                    var rm = ResultModel<VisitorDelete>.FailureModelResult(ErrorCode.GeneralException, msg);
                    rm.IsNotFound = true;
                    return rm;
                }

                // This refusal also sets IsNotFound, so callers branching on that flag treat an
                // active visitor the same way as a missing one.
                if (item.ActiveVisitID != null)
                {
                    var msg = $"Active visitor can't be deleted {visitorId}";
                    Logger.LogInformation(msg);
                    var rm = ResultModel<VisitorDelete>.FailureModelResult(ErrorCode.GeneralException, msg);
                    rm.IsNotFound = true;
                    return rm;
                }

                // VisitorId and AceVisitorId are filled only when this call performs the deletion.
                // For a visitor that is already deleted they keep their defaults, which the save
                // check below relies on.
                if (!item.IsDelete)
                {
                    item.IsDelete = true;
                    item.DeletedUserID = userID;
                    item.DeletedDate = DateTimeOffset.UtcNow;
                    result.VisitorId = item.VisitorID;
                    result.AceVisitorId = item.ACEVisitorID;
                }
                if(item.Visits != null)
                {
                    foreach (var visit in item.Visits)
                    {
                        if (!visit.IsDelete)
                        {
                            visit.IsDelete = true;
                            visit.DeletedUserID = userID;
                            visit.DeletedDate = DateTimeOffset.UtcNow;
                            visit.UpdateDate = DateTimeOffset.UtcNow;

                            // VisitIds lists only the visits newly deleted by this call.
                            result.VisitIds.Add(visit.VisitID);
                        }

                        // This loop runs for every visit, deleted or not, so cards of
                        // earlier-deleted visits are also deactivated and their mobile ids
                        // reported.
                        foreach (var vc in visit.VisitCards)
                        {
                            vc.IsActive = false;
                            if (vc.Card.CardTypeID == (byte)CardTypeEnum.MobileAccess)
                            {
                                result.MobileCardAceIds.Add(vc.Card.ACECardID);
                            }
                        }
                        // Temp cards are only inspected here for mobile-access ids and are not
                        // removed.
                        foreach (var tc in visit.TempCards)
                        {
                            if (tc.Card.CardTypeID == (byte)CardTypeEnum.MobileAccess)
                            {
                                result.MobileCardAceIds.Add(tc.Card.ACECardID);
                            }
                        }
                    }
                }

                // The save happens only if something was newly deleted. Example: a visitor already
                // deleted whose visits are all deleted leaves VisitorId as Guid.Empty and VisitIds
                // empty, so no save is made.
                if (result.VisitorId != Guid.Empty || result.VisitIds?.Count > 0)
                {
                    await dbContext.SaveChangesAsync();
                }

                // Success is returned even when nothing changed, and the result still carries any
                // mobile card ids that were collected.
                return ResultModel<VisitorDelete>.SuccessModelResult(result);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitorDelete>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Hard-deletes every temp card of a visit. An empty collection leads to a save with no
        /// changes.
        /// </summary>
        public async Task<ResultModel> RemoveTempCards(Guid visitId, string userID)
        {
            try
            {
                var item = await dbContext.Visits
                .Include(c => c.TempCards)
                .Where(v => v.VisitID == visitId)
                .FirstOrDefaultAsync();

                if (item == null)
                {
                    var msg = $"Visit {visitId} not found";
                    Logger.LogInformation(msg);
                    var rm = ResultModel.FailureResult(ErrorCode.GeneralException, msg);
                    rm.IsNotFound = true;
                    return rm;
                }

                dbContext.TempCards.RemoveRange(item.TempCards);

                await dbContext.SaveChangesAsync();

                return ResultModel.SuccessResult();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Acts on the IsCheckInWithoutCard flag already stored on the visit. Null means nothing
        /// changes and the current state is returned. A card on the visit clears the flag. True
        /// approves and checks in; false checks out.
        /// </summary>
        public async Task<ResultModel<VisitShort>> SetCheckInWithoutCard(Guid visitId, string userID)
        {
            try
            {
                var visit = await dbContext.Visits
                    .Include(c => c.VisitCards)
                    .Include(c => c.TempCards)
                    .Include(v => v.Visitor)
                    .Where(v => v.VisitID == visitId)
                    .FirstOrDefaultAsync();

                if (visit == null)
                {
                    var msg = $"Visit {visitId} not found";
                    Logger.LogInformation(msg);
                    var rm = ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, msg);
                    rm.IsNotFound = true;
                    return rm;
                }

                if (visit.IsCheckInWithoutCard.HasValue)
                {
                    // Any active visit card or any temp card overrides the flag, which is reset to
                    // null without touching the statuses.
                    if (visit.VisitCards.Any(c => c.IsActive) || visit.TempCards.Any())
                    {
                        visit.IsCheckInWithoutCard = null;
                    }
                    else
                    {
                        if (visit.IsCheckInWithoutCard == true)
                        {
                            // Example: a visit in Waiting and OutHouse becomes Approve here, then
                            // InHouse in the next block within the same call. A denied visit stays
                            // denied and is not checked in.
                            if (visit.StatusApproveID == (byte)StatusApproveEnum.Waiting)
                            {
                                visit.StatusApproveID = (byte)StatusApproveEnum.Approve;
                                if (!string.IsNullOrEmpty(userID))
                                {
                                    visit.LastUpdateStatusApproveUserID = userID;
                                }
                                visit.LastUpdateStatusApproveTime = DateTimeOffset.UtcNow;
                            }

                            // This check runs after the approval step so a visit approved just
                            // above can proceed. Visits already InHouse or Departured keep their
                            // status.
                            if (visit.StatusApproveID == (byte)StatusApproveEnum.Approve
                                && visit.StatusInOutID != (byte)StatusInOutEnum.InHouse
                                && visit.StatusInOutID != (byte)StatusInOutEnum.Departured)
                            {
                                visit.LastUpdateStatusInOutTime = DateTimeOffset.UtcNow;
                                visit.StatusInOutID = (byte)StatusInOutEnum.InHouse;
                                if (!string.IsNullOrEmpty(userID))
                                {
                                    visit.LastUpdateStatusInOutTimeUserID = userID;
                                }
                                // Points the visitor at this visit and replaces any other visit it
                                // held.
                                visit.Visitor.ActiveVisitID = visit.VisitID;
                            }
                        }
                        else if (visit.StatusInOutID == (byte)StatusInOutEnum.InHouse
                            || visit.StatusInOutID == (byte)StatusInOutEnum.Departured)
                        {
                            // With the flag false, a visit that is InHouse or Departured goes back
                            // to OutHouse, and the visitor's pointer is cleared only if it named
                            // this visit.
                            visit.LastUpdateStatusInOutTime = DateTimeOffset.UtcNow;
                            visit.StatusInOutID = (byte)StatusInOutEnum.OutHouse;
                            if (!string.IsNullOrEmpty(userID))
                            {
                                visit.LastUpdateStatusInOutTimeUserID = userID;
                            }

                            if (visit.Visitor.ActiveVisitID == visit.VisitID)
                            {
                                visit.Visitor.ActiveVisitID = null;
                            }
                        }

                    }
                    // One save covers every branch, including the case where only the flag was
                    // cleared.
                    await dbContext.SaveChangesAsync();
                }
                // The visit is queried again and projected, so the response reflects the saved row
                // rather than the tracked entity.
                return ResultModel<VisitShort>.SuccessModelResult(await dbContext.Visits
                    .Where(v => v.VisitID == visitId)
                    .ToVisitShort<VisitShort>()
                    .FirstOrDefaultAsync());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Sets the visit to Approve or Deny whatever its current approval or in/out status, and
        /// records the user and time. Unlike SetCheckInWithoutCard, userID is stored even when it
        /// is null or empty.
        /// </summary>
        public async Task<ResultModel<VisitShort>> ApproveDenyAsync(Guid visitId, bool isApprove, string userID)
        {
            try
            {
                // No related data is included because only scalar columns on the visit change.
                var visit = await dbContext.Visits.Where(v => v.VisitID == visitId).FirstOrDefaultAsync();
                if (visit == null)
                {
                    var msg = $"Visit {visitId} not found";
                    Logger.LogInformation(msg);
                    var rm = ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, msg);
                    rm.IsNotFound = true;
                    return rm;
                }

                if (isApprove)
                {
                    visit.StatusApproveID = (byte)StatusApproveEnum.Approve;
                }
                else
                {
                    visit.StatusApproveID = (byte)StatusApproveEnum.Deny;
                }
                visit.UpdateDate = DateTimeOffset.UtcNow;
                visit.LastUpdateStatusApproveUserID = userID;
                visit.LastUpdateStatusApproveTime = DateTimeOffset.UtcNow;

                await dbContext.SaveChangesAsync();

                // Re-projecting after the save returns the same VisitShort shape that
                // SetCheckInWithoutCard returns.
                return ResultModel<VisitShort>.SuccessModelResult(await dbContext.Visits
                    .Where(v => v.VisitID == visitId)
                    .ToVisitShort<VisitShort>()
                    .FirstOrDefaultAsync());

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }
    }
}
