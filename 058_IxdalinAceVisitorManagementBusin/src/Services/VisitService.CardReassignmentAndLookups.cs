/*
 * Manages the physical cards linked to a visit and answers two lookups for the rest of the visit
 * service. Both assignment methods follow the same path: load the visit with its card links, fetch
 * the matching Card rows in one query by ACECardID, create any missing Card or link rows, and
 * overwrite card numbers and code data. They commit with a single SaveChangesAsync and return a
 * fresh VisitShort projection. Temp-card assignment only adds links, while reassignment replaces
 * the active visit-card set and may move the visit in or out. Every method turns exceptions into a
 * GeneralException failure result.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;

public partial class VisitService : BaseService<VisitService>, IVisitService
{
    /// <summary>
    /// Adds temp-card links to the visit and never removes or deactivates existing ones, so temp
    /// cards missing from the list stay linked.
    /// </summary>
    public async Task<ResultModel<VisitShort>> AssignmentTempCardsAsync(Guid visitId, IList<CardInfo> cards,
        string userID)
    {
        try
        {
            // A null or empty list changes nothing and returns the current projection; if the
            // visit does not exist, this still succeeds with null data.
            if (null == cards || !cards.Any())
                return ResultModel<VisitShort>.SuccessModelResult(
                    await dbContext.Visits.Where(v => v.VisitID == visitId).ToVisitShort<VisitShort>().FirstOrDefaultAsync(),
                    ErrorCode.NoError);

            var visit = await dbContext.Visits
                .Include(v => v.Visitor)
                .Include(v => v.TempCards)
                .ThenInclude(cc => cc.Card)
                .Where(v => v.VisitID == visitId)
                .FirstOrDefaultAsync();
            if (null == visit)
            {
                var errorMessage = $"Visit {visitId} not found";
                Logger.LogInformation(errorMessage);
                var notFoundResult = ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, errorMessage);
                // Only the missing-visit failure sets IsNotFound; exceptions caught below leave it
                // unset.
                notFoundResult.IsNotFound = true;
                return notFoundResult;
            }

            // Loads every known card in one query instead of one lookup per input card; Distinct
            // keeps duplicate IDs out of the Contains list.
            var aceIDs = cards.Select(c => c.ACECardID).Distinct().ToList();
            var cardDBs = await dbContext.Cards
                .Where(c => aceIDs.Contains(c.ACECardID)).ToListAsync();
            foreach (var card in cards)
            {
                var cardDB = cardDBs.FirstOrDefault(c => c.ACECardID == card.ACECardID);
                if (null == cardDB)
                {
                    // Type and mobile fields are set only when the card is created, while Number
                    // and both code-data values below are overwritten on every call for new and
                    // existing cards alike.
                    cardDB = new Data.Models.Card
                    {
                        ACECardID = card.ACECardID,
                        CardID = Guid.NewGuid(),
                        CardTypeID = card.CardTypeID,
                        MobileInvite = card.MobileInvite,
                        MobileEmail = card.MobileEmail
                    };
                    dbContext.Add(cardDB);
                }

                cardDB.Number = card.Number;
                cardDB.CODEDATA = card.CODEDATA;
                cardDB.CODEDATA2 = card.CODEDATA2;
                // Matching by c.Card.ACECardID depends on the ThenInclude of Card in the load
                // above; without it Card would not be loaded.
                var tempCard = visit.TempCards
                    .FirstOrDefault(c => c.Card.ACECardID == card.ACECardID);
                if (null == tempCard)
                {
                    tempCard = new Data.Models.TempCard
                    {
                        CardID = cardDB.CardID,
                        CreationDate = DateTimeOffset.UtcNow,
                        TempCardID = Guid.NewGuid(),
                        VisitID = visitId
                    };
                    dbContext.Add(tempCard);
                }
            }

            visit.UpdateDate = DateTimeOffset.UtcNow;
            // All created cards, links and field changes are committed together in this one save.
            await dbContext.SaveChangesAsync();

            // Re-queries through ToVisitShort so the result reflects the saved state, including
            // the new links.
            return ResultModel<VisitShort>.SuccessModelResult(
                await dbContext.Visits.Where(v => v.VisitID == visitId).ToVisitShort<VisitShort>().FirstOrDefaultAsync(),
                ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
        }
    }

    /// <summary>
    /// Makes the given list the visit's active card set, then updates the in/out status. A null
    /// list is treated as empty, which leaves no card active.
    /// </summary>
    public async Task<ResultModel<VisitShort>> ReAssignmentCardsAsync(Guid visitId, IList<CardInfo> cards,
        string userID)
    {
        try
        {
            var visit = await dbContext.Visits
                .Include(v => v.Visitor)
                .Include(v => v.VisitCards)
                .ThenInclude(cc => cc.Card)
                .Where(v => v.VisitID == visitId)
                .FirstOrDefaultAsync();
            if (null == visit)
            {
                var errorMessage = $"Visit {visitId} not found";
                Logger.LogInformation(errorMessage);
                var notFoundResult = ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, errorMessage);
                notFoundResult.IsNotFound = true;
                return notFoundResult;
            }

            // Every loaded link is deactivated first, so any card left out of the new list ends up
            // inactive; cards in the list are switched back on in the loop below.
            foreach (var card in visit.VisitCards) card.IsActive = false;
            cards ??= new List<CardInfo>();

            // The incoming cards are mapped to VisitCard models and passed to
            // DeassignmentCardsAsync, which is awaited before the card lookup and the link changes
            // that follow.
            await DeassignmentCardsAsync(cards.Select(n => new Models.Visits.VisitCard
                {
                    CardNumber = n.Number, CodeData = n.CODEDATA, CodeData2 = n.CODEDATA2, CardTypeID = n.CardTypeID
                })
                .ToList(), visitId, userID);


            var aceIDs = cards.Select(c => c.ACECardID).Distinct().ToList();
            var cardDBs = await dbContext.Cards
                .Where(c => aceIDs.Contains(c.ACECardID)).ToListAsync();
            foreach (var card in cards)
            {
                var cardDB = cardDBs.Where(c => c.ACECardID == card.ACECardID).FirstOrDefault();
                if (null == cardDB)
                {
                    // Unlike the temp-card path, a card created here gets only its ACECardID and a
                    // new CardID.
                    cardDB = new Data.Models.Card
                    {
                        ACECardID = card.ACECardID,
                        CardID = Guid.NewGuid()
                    };
                    dbContext.Add(cardDB);
                }

                cardDB.Number = card.Number;
                cardDB.CODEDATA = card.CODEDATA;
                cardDB.CODEDATA2 = card.CODEDATA2;
                var visitCard = visit.VisitCards
                    .Where(c => c.Card.ACECardID == card.ACECardID).FirstOrDefault();
                if (null == visitCard)
                {
                    visitCard = new Data.Models.VisitCard
                    {
                        CardID = cardDB.CardID,
                        CreationDate = DateTimeOffset.UtcNow,
                        VisitCardID = Guid.NewGuid(),
                        VisitID = visitId
                    };
                    dbContext.Add(visitCard);
                }

                // Because every loaded link was cleared above, each listed card that already had a
                // link takes this branch, so the assignment time and user are refreshed whenever
                // at least one such card is passed.
                if (!visitCard.IsActive)
                {
                    visitCard.IsActive = true;
                    visit.AssignmentLastCardTime = DateTimeOffset.Now;
                    visit.AssignmentLastCardUserID = userID;
                }
            }

            // With cards, a visit that is neither InHouse nor Unknown becomes InHouse, for example
            // Departured with one card. With no cards, a visit not flagged as
            // check-in-without-card (a null flag counts as false) and neither Departured nor
            // Arriving becomes Departured, for example InHouse with an empty list.
            if (cards.Any() && visit.StatusInOutID != (short) StatusInOutEnum.InHouse &&
                visit.StatusInOutID != (short) StatusInOutEnum.Unknown)
            {
                visit.LastUpdateStatusInOutTime = DateTimeOffset.UtcNow;
                visit.StatusInOutID = (short) StatusInOutEnum.InHouse;
                visit.LastUpdateStatusInOutTimeUserID = userID;
                // Setting ActiveVisitID here and clearing it below relies on Visitor being
                // included when the visit is loaded.
                visit.Visitor.ActiveVisitID = visit.VisitID;
            }
            else if (!cards.Any() && !(visit.IsCheckInWithoutCard ?? false) &&
                     visit.StatusInOutID != (short) StatusInOutEnum.Departured &&
                     visit.StatusInOutID != (short) StatusInOutEnum.Arriving)
            {
                visit.LastUpdateStatusInOutTime = DateTimeOffset.UtcNow;
                visit.StatusInOutID = (short) StatusInOutEnum.Departured;
                visit.LastUpdateStatusInOutTimeUserID = userID;
                visit.Visitor.ActiveVisitID = null;
            }

            visit.UpdateDate = DateTimeOffset.UtcNow;
            await dbContext.SaveChangesAsync();
            
            return ResultModel<VisitShort>.SuccessModelResult(
                await dbContext.Visits.Where(v => v.VisitID == visitId).ToVisitShort<VisitShort>().FirstOrDefaultAsync(),
                ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
        }
    }

    public async Task<ResultModel<IList<string>>> GetVisitorTitlesAsync()
    {
        try
        {
            // Collects each non-empty visitor title once, taken from visits that are neither
            // deleted nor processed by retention. A visitor with several visits contributes a
            // title once, and no ordering is applied.
            var titles = await dbContext.Visits.Where(v => v.IsDelete == false && v.WasAppliedRetentionPolicy == false && !string.IsNullOrEmpty(v.Visitor.Title)).Select(t => t.Visitor.Title).Distinct().ToListAsync();
            return ResultModel<IList<string>>.SuccessModelResult(titles, ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<IList<string>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
        }
    }

    /// <summary>
    /// Returns a FileID from the files linked to the visitor with this UniqueID for the given legal
    /// document. When several match, which one comes back is not fixed, because the query has no
    /// ordering.
    /// </summary>
    public async Task<ResultModel<Guid?>> CheckSignedLegalDocumentAsync(string uniqueID, Guid legalDocumentID)
    {
        try
        {
            // The time is read once before the query, so every row is compared against the same
            // instant.
            var currentDateTime = DateTimeOffset.UtcNow;
            // A signature counts only while its file has no expiration date or the date is still
            // in the future. With no match, FirstOrDefaultAsync yields null (FileID is selected as
            // Guid?), so callers can test HasValue.
            var legalDoc = await dbContext.VisitorFiles.Where(v => v.Visitor.UniqueID == uniqueID && v.File.LegalDocumentID == legalDocumentID).Where(ff => !ff.File.ExpirationDate.HasValue || ff.File.ExpirationDate > currentDateTime).Select(vv => (Guid?)vv.FileID).FirstOrDefaultAsync();
            return ResultModel<Guid?>.SuccessModelResult(legalDoc, ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<Guid?>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
        }
    }
}
