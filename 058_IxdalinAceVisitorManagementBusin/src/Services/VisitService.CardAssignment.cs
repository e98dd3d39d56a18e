/*
 * Ends and starts card links on visits, keeping each visit's in/out status, its visitor's active
 * visit and its arrival and departure times in step with whether any of its card links is still
 * active. DeassignmentCardsAsync finds visits holding any of the given card codes, deactivates the
 * matching links, and marks visits left with no active link as departed. AssignmentCardsAsync
 * creates or updates cards by ACE card ID, links them to one visit, and moves that visit in house
 * when it had no active link before. Both methods use the service's dbContext, save once per call,
 * and log any exception and return it as a failure result.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// On success the result lists only the visits this call departed whose visitor is
        /// blacklisted and whose visit is exempt; skipVisitId leaves that one visit's cards
        /// untouched.
        /// </summary>
        public async Task<ResultModel<List<VisitShort>>> DeassignmentCardsAsync(IList<Models.Visits.VisitCard> numbers, Guid? skipVisitId, string userID)
        {
            try
            {
                // A null or empty list returns success with an empty list, without querying the
                // database.
                if (numbers == null || !numbers.Any())
                    return ResultModel<List<VisitShort>>.SuccessModelResult(new List<VisitShort>(), ErrorCode.NoError);

                // The wanted codes are joined into one string, each wrapped in runs of seven
                // zeros, so the database filter is a substring test of each stored CODEDATA and
                // non-empty CODEDATA2 against it. Example: codes "12" and "34" give "0000000120000000340000000". The
                // test is coarse and can match more than the wanted cards; the exact per-card
                // comparison below decides what is ended.
                string search_Card_CodeData_With_Zero = "0000000" + string.Join("0000000", numbers.Select(n => n.CodeData).Concat(numbers.Select(n => n.CodeData2).Where(c => !string.IsNullOrEmpty(c)))) + "0000000";
                // Deleted visits and visits the retention policy was applied to are never changed.
                var searchData = await dbContext.Visits
                    .Include(v => v.Visitor)
                    .Include(v => v.VisitCards).ThenInclude(cc => cc.Card)
                    .Where(v => !v.IsDelete && !v.WasAppliedRetentionPolicy && v.VisitID != skipVisitId &&
                                v.VisitCards.Any(vc => search_Card_CodeData_With_Zero.Contains(vc.Card.CODEDATA) ||
                                    (vc.Card.CODEDATA2 != null && vc.Card.CODEDATA2 != "" && search_Card_CodeData_With_Zero.Contains(vc.Card.CODEDATA2))))
                                .ToListAsync();

                List<Guid> blacklistedVisitsID = new List<Guid>();
                foreach (var v in searchData)
                {
                    var isChanged = false;
                    foreach (var card in v.VisitCards)
                    {
                        // Both sides are passed through TrimZerosCard before comparing, so the
                        // caller's CodeData, or non-empty CodeData2, matches either stored code.
                        // Links that are already inactive never match, so isChanged reports only
                        // links this call switched off.
                        if (numbers.Any(cn => card.IsActive &&
                        (
                        cn.CodeData.TrimZerosCard() == card.Card.CODEDATA.TrimZerosCard() ||
                        cn.CodeData.TrimZerosCard() == card.Card.CODEDATA2.TrimZerosCard() ||
                        (!string.IsNullOrEmpty(cn.CodeData2.TrimZerosCard()) &&
                            (
                              cn.CodeData2.TrimZerosCard() == card.Card.CODEDATA.TrimZerosCard() ||
                              cn.CodeData2.TrimZerosCard() == card.Card.CODEDATA2.TrimZerosCard()
                            )
                         )
                        )))
                        {
                            card.IsActive = false;
                            isChanged = true;
                            v.UpdateDate = DateTimeOffset.UtcNow;
                        }
                    }

                    // A visit departs only when this call switched off at least one of its links
                    // and none remain active; a visit that had other active cards keeps its
                    // status.
                    if(isChanged)
                    {
                        if (!v.VisitCards.Any(c => c.IsActive))
                        {
                            v.LastUpdateStatusInOutTime = DateTimeOffset.UtcNow;
                            v.StatusInOutID = (int)StatusInOutEnum.Departured;
                            v.LastUpdateStatusInOutTimeUserID = userID;
                            // Departure takes local time while the status timestamp above takes
                            // UTC, as these fields are written elsewhere in this method.
                            v.Departure = DateTimeOffset.Now;
                            v.Visitor.ActiveVisitID = null;

                            // IsExemptBlacklist is compared to true, so a null value counts as not
                            // exempt and the visit is not returned.
                            if (v.Visitor.IsBlacklist && v.IsExemptBlacklist == true)
                                blacklistedVisitsID.Add(v.VisitID);
                        }
                    }

                }

                // All deactivations and status changes from every visit are committed in this one
                // save.
                await dbContext.SaveChangesAsync();
               
                // The visits are read again after saving, so the returned short views show the
                // stored state.
                return ResultModel<List<VisitShort>>.SuccessModelResult(await dbContext.Visits.Where(v => blacklistedVisitsID.Contains(v.VisitID)).ToVisitShort().ToListAsync(), ErrorCode.NoError);

            }
            catch (Exception ex)
            {
                // Any failure, including in the query or the save, is logged and returned with its
                // message instead of being thrown.
                Logger.LogError(ex, $"{ex.Message}");
                return ResultModel<List<VisitShort>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Returns the visit's short view after the change, or a failure flagged IsNotFound when
        /// the visit does not exist.
        /// </summary>
        public async Task<ResultModel<VisitShort>> AssignmentCardsAsync(Guid visitId, string aceVisitorID, IList<CardInfo> cards, string userID)
        {
            try
            {
                // With no cards the visit is left unchanged and its current view is returned;
                // FirstOrDefaultAsync gives null there if the visit is missing.
                if (cards == null || !cards.Any())
                    return ResultModel<VisitShort>.SuccessModelResult(await dbContext.Visits.Where(v => v.VisitID == visitId).ToVisitShort().FirstOrDefaultAsync(), ErrorCode.NoError);

                var visit = await dbContext.Visits
                .Include(v => v.Visitor)
                .Include(v => v.VisitCards).ThenInclude(cc => cc.Card)
                .Where(v => v.VisitID == visitId)
                .FirstOrDefaultAsync();
                if (visit == null)
                {
                    var message = $"Visit {visitId} not found";
                    Logger.LogInformation(message);
                    var result = ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, message);
                    result.IsNotFound = true;
                    return result;
                }


                // All known cards are loaded in one query by distinct ACE card ID, and each input
                // card is then looked up in memory.
                var aceIDs = cards.Select(c => c.ACECardID).Distinct().ToList();
                var cardsDB = await dbContext.Cards.Where(c => aceIDs.Contains(c.ACECardID)).ToListAsync();

                // Read before the loop, because the loop activates links; it decides below whether
                // the visit newly enters the house.
                var wasActiveVisitCards = visit.VisitCards.Any(v => v.IsActive);

                foreach (var card in cards)
                {
                    var ace = cardsDB.Where(c => c.ACECardID == card.ACECardID).FirstOrDefault();
                    if (ace == null)
                    {
                        // Card type and mobile invite fields are set only when the card is
                        // created. Number and both codes are overwritten on every assignment.
                        ace = new Card
                        {
                            ACECardID = card.ACECardID,
                            CardID = Guid.NewGuid(),
                            CardTypeID = card.CardTypeID,
                            MobileInvite = card.MobileInvite,
                            MobileEmail = card.MobileEmail
                        };
                        dbContext.Add(ace);
                    }

                    ace.Number = card.Number;
                    ace.CODEDATA = card.CODEDATA;
                    ace.CODEDATA2 = card.CODEDATA2;

                    // The existing link is found through its loaded Card by ACE card ID, so a card
                    // assigned again reuses its old link instead of adding another.
                    var visitCard = visit.VisitCards.Where(c => c.Card.ACECardID == card.ACECardID).FirstOrDefault();
                    if (visitCard == null)
                    {
                        visitCard = new Data.Models.VisitCard
                        {
                            CardID = ace.CardID,
                            CreationDate = DateTimeOffset.UtcNow,
                            VisitCardID = Guid.NewGuid(),
                            VisitID = visitId

                        };
                        dbContext.Add(visitCard);
                    }

                    // Assignment time and user change only when a link turns active; reassigning a
                    // card that is already active leaves them as they were.
                    if (!visitCard.IsActive)
                    {
                        visitCard.IsActive = true;
                        visit.AssignmentLastCardTime = DateTimeOffset.Now;
                        visit.AssignmentLastCardUserID = userID;
                    }
                }


                // Only a visit that had no active link becomes InHouse and the visitor's active
                // visit; the ACE visitor ID is filled in only when the visitor has none yet.
                if (!wasActiveVisitCards)
                {
                    visit.LastUpdateStatusInOutTime = DateTimeOffset.UtcNow;
                    visit.LastUpdateStatusInOutTimeUserID = userID;

                    visit.StatusInOutID = (int)StatusInOutEnum.InHouse;
                    visit.Visitor.ActiveVisitID = visit.VisitID;
                    if (string.IsNullOrEmpty(visit.Visitor.ACEVisitorID))
                        visit.Visitor.ACEVisitorID = aceVisitorID;
                }

                if (cards.Any())
                {
                    visit.Departure = null;
                }

                // Arrival is set once, at the first assignment, and the authorization window is
                // taken from the first card in input order.
                if (visit.Arrival == null && cards.Any())
                {
                    visit.Arrival = DateTimeOffset.Now;
                    visit.AuthFrom = cards.First().AuthFrom;
                    visit.AuthUntil = cards.First().AuthUntil;
                }
               
                
                visit.UpdateDate = DateTimeOffset.UtcNow;

                await dbContext.SaveChangesAsync();

                // The visit is read again after saving, so the returned short view shows the
                // stored state.
                return ResultModel<VisitShort>.SuccessModelResult(await dbContext.Visits.Where(v => v.VisitID == visitId).ToVisitShort().FirstOrDefaultAsync(), ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, $"{ex.Message}");
                return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }
    }
}
