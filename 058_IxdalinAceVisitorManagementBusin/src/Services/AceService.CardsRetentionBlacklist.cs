/*
 * Takes access cards away from visitors, reassigns cards to a visitor, purges visitor records past
 * retention, and adds or removes visitor lockouts, all against the access engine. Each public
 * method logs, then does its engine work inside AceApi.ExecuteAsync with an engine handle `ae`,
 * and turns an exception caught here into a GeneralException failure result. In preview mode the
 * methods answer without touching the engine: the async wrappers return a fixed success before or
 * after their own preliminary calls. ReAssignmentCardsAsync chains DeassignmentCardsAsync (taking
 * the new cards back from other visitors), RemoveTempCardsAsync and then the private
 * ReAssignmentCards in one engine session. ToBlacklistAsync and RemoveBlacklistAsync both read
 * lockout IDs through GetLockouts, which has room for ten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    /// <summary>
    /// Xử lý logic cho tác vụ liên quan đến ACE
    /// </summary>
    public partial class AceService : IAceService, IDisposable
    {
        #region Custom
        /// <summary>
        /// Tháo thẻ được gán cho khách
        /// </summary>
        /// <param name="numbers">Danh sách thẻ</param>
        /// <param name="skipVisitorID">Bỏ qua tìm kiếm thẻ trên khách này</param>
        /// <param name="acePersonID">ACEPersonID của User đang performing</param>
        /// <returns></returns>
        public Task<ResultModel<List<string>>> DeassignmentCardsAsync(IList<VisitCard> numbers, string skipVisitorID, string acePersonID)
        {
            // The catch covers exceptions raised before ExecuteAsync hands back its task, such as
            // a null numbers list hitting the Select calls in the preview branch or the log line
            // below.
            try
            {
                // Preview mode reports every requested card's ACECardID as removed, although
                // nothing is changed in the engine.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<List<string>>.SuccessModelResult(numbers.Select(v => v.ACECardID).ToList(), ErrorCode.NoError));
                }
                Logger.LogInformation("[Custom][ACE SDK] Remove cards from all visitor. Numbers: " + string.Join(", ", numbers.Select(n => n.CardNumber)) + ". ACEUserID: " + acePersonID);
                // Everything inside this lambda shares the single engine handle `ae`.
                return AceApi.ExecuteAsync(IsActivePreviewMode(), ae =>
                {
                    // An empty list ends here with an empty success list, before any engine
                    // lookup.
                    if (numbers == null || !numbers.Any())
                    {
                        return ResultModel<List<string>>.SuccessModelResult(new List<string>(), ErrorCode.NoError);
                    }
                    var cards = new List<CardInfo>();
                    // Cards are looked up ten at a time: for 23 cards, i runs 0, 1, 2 and the
                    // batches hold 10, 10 and 3 cards; any failed batch fails the whole call
                    // before anything is removed.
                    for (var i = 0; i * 10 < numbers.Count; i++)
                    { // Tách lấy mỗi lần 10 thẻ
                        var resultCards = GetCards(ae, numbers.Skip(i * 10).Take(10).ToList());
                        if (resultCards.ResultCode == ResultCode.Failure)
                        {
                            return ResultModel<List<string>>.FailureModelResult(resultCards.ErrorCode, resultCards.Errors);
                        }
                        cards.AddRange(resultCards.Model);
                    }
                    // These CardInfo objects exist only for the Contains tests below, so the match
                    // depends on how CardInfo equality treats CODEDATA, CODEDATA2, Number and
                    // CardTypeID.
                    var numbersInfo = numbers.Select(n => new CardInfo { CODEDATA = n.CodeData, CODEDATA2 = n.CodeData2, Number = n.CardNumber, CardTypeID = n.CardTypeID }).ToList();
                    var list = new List<string>();
                    // Keeps only cards currently held by some visitor other than skipVisitorID,
                    // grouped by that visitor, so each holder is loaded once and all of its
                    // matching cards are removed in one pass.
                    var groupCards = cards.Where(v => v.IsUseByVisitor).Where(v => numbersInfo.Contains(v) && v.ACEVisitorID != skipVisitorID).GroupBy(v => v.ACEVisitorID);
                    foreach (var vCards in groupCards)
                    {
                        // A fresh visitor object per holder, so the Get below loads that holder's
                        // record and the departure update later in the loop acts on it.
                        var aceVisitor = ObjectBuilder.GetACEVisitors(ae);
                        var getVisitorResult = aceVisitor.Get(vCards.Key);
                        // If the holder cannot be loaded, its cards are left in place and none of
                        // their IDs reach the result list.
                        if (getVisitorResult == API_RETURN_CODES_CS.eOK)
                        {
                            foreach (var c in vCards)
                            {
                                // The card ID is added to the result only when RemoveCard
                                // succeeds; a failed removal is only logged.
                                var removeCardResult = aceVisitor.RemoveCard(c.ACECardID);
                                if (removeCardResult != API_RETURN_CODES_CS.eOK)
                                {
                                    Logger.LogWarning($"[Custom][ACE SDK] System can't remove card from visitor. Status: {removeCardResult}.  Numbers: {c.Number}.  CODEDATA: {c.CODEDATA}.  ACEUserID: {acePersonID}");
                                }
                                else
                                {
                                    list.Add(c.ACECardID);
                                }
                                // Plastic cards are also deleted from the engine after the removal
                                // attempt, whatever RemoveCard returned; the delete only happens
                                // when the card record loads with eOK.
                                if (c.CardTypeID == (int)Enums.CardTypeEnum.PlasticCard)
                                {
                                    var card = ObjectBuilder.GetACECards(ae);
                                    if (card.Get(c.ACECardID) == API_RETURN_CODES_CS.eOK)
                                    {
                                        card.Delete();
                                    }
                                }
                            }
                        }
                        // Checks whether the holder still has any card with STATUS 1 and no
                        // DATEDELETED; the visitor ID is embedded in the filter with single quotes
                        // doubled.
                        using var query = ObjectBuilder.GetACEQuery(ae);
                        // The left join against VISITORS limits the rows to cards owned by a
                        // person who is a visitor with this VISID.
                        var getCardResult = query.Select("[CARDS].[CARDID]\r\n                    ,[CARDS].[PERSID]\r\n                    ,[CARDS].[CARDNO]\r\n                    ,[CARDS].[CODEDATA]\r\n                    ,[CARDS].[CODEDATA2]\r\n                    ,CASE WHEN  v.[PERSID] is not null THEN  1 ELSE  0 END  as ISVISITORS\r\n                    ,v.[VISID]", "[CARDS] left join [VISITORS] as v on v.PERSID = [CARDS].PERSID", $"[STATUS] = 1 and [DATEDELETED] is null and v.[VISID]='{vCards.Key?.Replace("'", "''")}'");
                        if (getCardResult == API_RETURN_CODES_CS.eOK)
                        {
                            // Only whether at least one row exists matters, so the loop stops at
                            // the first row.
                            var rowFound = false;
                            while (query.FetchNextRow())
                            {
                                rowFound = true;
                                break;
                            }
                            // This runs even when the earlier Get on this visitor failed. In that
                            // case aceVisitor holds no loaded record when DEPARTDATE is set.
                            if (!rowFound)
                            {
                                // A holder left with no active cards is marked as departed now and
                                // saved.
                                aceVisitor.DEPARTDATE = DateTime.Now;
                                aceVisitor.Update();
                            }
                        }
                    }
                    // The list holds only IDs whose RemoveCard returned eOK, across all holders;
                    // cards that were unheld or held by skipVisitorID are not in it.
                    return ResultModel<List<string>>.SuccessModelResult(list, ErrorCode.NoError);
                });
            }
            catch (Exception ex)
            {
                // Exceptions caught here are logged with their message and returned as a
                // GeneralException failure.
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<List<string>>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        /// <summary>
        /// Cấp lại thẻ (Cấp lại thêm và tháo ra)
        /// </summary>
        /// <param name="visitorID">Mã khách</param>
        /// <param name="numbers">Danh sách thẻ cấp mới</param>
        /// <param name="oldCards">Danh sách thẻ cũ</param>
        /// <param name="oldTempCards">Danh sách thẻ tạm cũ</param>
        /// <param name="defaultVisitDuration">Thời gian thăm quan mặc định, dùng cho tháo thẻ tạm</param>
        /// <param name="acePersonID">ACE PersonID của User đang performing</param>
        /// <returns></returns>
        public async Task<ResultModel<IList<CardInfo>>> ReAssignmentCardsAsync(string visitorID, IList<VisitCard> numbers, IList<VisitCard> oldCards, IList<VisitCard> oldTempCards, ConfigurationSystemByGroup defaultVisitDuration, string acePersonID)
        {
            try
            {
                // Old cards are matched to the new list by CodeData only.
                var oldCodeDatas = oldCards.Select(n => n.CodeData).ToList();
                // Only new cards not already among the old ones are taken back from other holders;
                // the visitor itself is skipped. For new codes A, B, C and old card A, B and C are
                // removed from whoever holds them.
                var removeResult = await DeassignmentCardsAsync(numbers.Where(n => !oldCodeDatas.Contains(n.CodeData)).ToList(), visitorID, acePersonID).ConfigureAwait(false);
                // Any failure from the removal step stops the reassignment before temporary cards
                // are touched.
                if (removeResult.ResultCode != ResultCode.Success)
                {
                    return ResultModel<IList<CardInfo>>.FailureModelResult(removeResult.ErrorCode, removeResult.Errors);
                }
                // The visitor's old temporary cards are removed before the new set is assigned.
                await RemoveTempCardsAsync(oldTempCards, acePersonID);
                // The preview check comes after the two calls above; DeassignmentCardsAsync
                // handles preview mode itself.
                if (IsActivePreviewMode())
                {
                    return ResultModel<IList<CardInfo>>.SuccessModelResult(new List<CardInfo>(), ErrorCode.NoError);
                }
                var logger = Logger;
                logger.LogInformation($"[Custom][ACE SDK] Re assignment to visit. visitorID: {visitorID}.  Numbers: {string.Join(", ", numbers.Select(n => n.CardNumber))}. ACEUserID: {acePersonID}");
                // The actual assignment runs as one engine session through the private
                // ReAssignmentCards.
                return await AceApi.ExecuteAsync(IsActivePreviewMode(), ae => ReAssignmentCards(ae, visitorID, numbers, acePersonID));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<IList<CardInfo>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Gives the visitor exactly the cards in numbers, inside one engine session: the visitor's cards are removed
        /// and the listed cards added again. The cards must be free or already the visitor's (ReAssignmentCardsAsync
        /// takes them back from other visitors first); a card that is not found fails the call before anything changes.
        /// </summary>
        private ResultModel<IList<CardInfo>> ReAssignmentCards(IAccessEngine ae, string visitorID, IList<VisitCard> numbers, string acePersonID)
        {
            // Built only to compare requested cards with the engine's cards through CardInfo
            // equality.
            var numbersInfo = numbers.Select(n => new CardInfo() { CODEDATA = n.CodeData, CODEDATA2 = n.CodeData2, Number = n.CardNumber, CardTypeID = n.CardTypeID }).ToList();
            var cardInfos = new List<CardInfo>();
            // Same ten-card batching as in DeassignmentCardsAsync; a failed batch fails the call.
            for (int i = 0; i * 10 < numbers.Count; i++)
            {
                var result = GetCards(ae, numbers.Skip(i * 10).Take(10).ToList());
                if (result.ResultCode == ResultCode.Failure)
                {
                    return ResultModel<IList<CardInfo>>.FailureModelResult(result.ErrorCode, result.Errors);
                }
                cardInfos.AddRange(result.Model);
            }
            // Every requested card must be among the fetched ones; otherwise the result is flagged
            // IsNotFound and the missing cards are logged.
            if (numbersInfo.Any(cn => !cardInfos.Contains(cn)))
            {
                var notFound = ResultModel<IList<CardInfo>>.FailureModelResult();
                notFound.IsNotFound = true;
                Logger.LogWarning("[ACE SDK] CARDS not found: " + string.Join(",", numbersInfo.Where(cm => !cardInfos.Contains(cm))));
                return notFound;
            }

            var visitor = ObjectBuilder.GetACEVisitors(ae);
            var res = visitor.Get(visitorID);
            // A visitor whose deletion date is later than 1 Jan 1900 counts as deleted and is
            // reported as not found, like a failed Get.
            if (res != API_RETURN_CODES_CS.eOK || visitor.GetDateDeleted() > new DateTime(1900, 1, 1))
            {
                var notFound = ResultModel<IList<CardInfo>>.FailureModelResult($"Visitor not found: {visitorID}");
                notFound.IsNotFound = true;
                Logger.LogWarning($"[ACE SDK] ACEVisitors not found: {visitorID}. Result: {res}");
                return notFound;
            }

            // All existing cards are dropped first so the visitor ends with exactly the requested
            // cards; if an AddCard fails midway the call returns failure with the earlier cards
            // already removed and some new ones added.
            visitor.RemoveAllCards();
            var assigned = new List<CardInfo>();
            // Iterates the fetched cards rather than the request, so each returned CardInfo
            // carries the engine's ACECardID.
            foreach (var card in cardInfos.Where(c => numbersInfo.Contains(c)))
            {
                var addResult = visitor.AddCard(card.ACECardID);
                if (addResult != API_RETURN_CODES_CS.eOK)
                {
                    Logger.LogWarning($"[Custom][ACE SDK] System can't add card to visitor. Status: {addResult}.  Numbers: {card.Number}.  CODEDATA: {card.CODEDATA}. visitorID: {visitorID}  ACEUserID: {acePersonID}");
                    return ResultModel<IList<CardInfo>>.FailureModelResult(ErrorCode.GeneralException, "The system could not add cards to the visitor");
                }
                // Each assigned card is stamped with the visitor ID and the visitor's
                // authorization window, AUTHFROM to AUTHUNTIL, null when the visitor has none.
                card.ACEVisitorID = visitorID;
                card.AuthFrom = visitor.AUTHFROM == null ? (DateTimeOffset?)null : (DateTimeOffset)visitor.AUTHFROM;
                card.AuthUntil = visitor.AUTHUNTIL == null ? (DateTimeOffset?)null : (DateTimeOffset)visitor.AUTHUNTIL;
                assigned.Add(card);
            }
            // On success the list holds every requested card, in the order GetCards returned them.
            return ResultModel<IList<CardInfo>>.SuccessModelResult(assigned, ErrorCode.NoError);
        }

        /// <summary>
        /// Xóa toàn bộ data ACE của khách hết hạn lưu trữ
        /// </summary>
        /// <param name="visitor">Danh sách mã khách</param>
        /// <param name="date">Tiêu chuẩn kiểm tra ngày tháng.</param>
        /// <param name="acePersonID">ACE PersonID của User đang performing</param>
        /// <returns></returns>
        public Task<ResultModel<IList<string>>> CheckAndDeleteDataRetentionAsync(IList<string> visitor, DateTime date, string acePersonID)
        {
            try
            {
                // In preview mode no visitor is reported as purged.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<IList<string>>.SuccessModelResult(new List<string>(), ErrorCode.NoError));
                }
                Logger.LogInformation("[Custom][ACE SDK] CheckAndDeleteDataRetention, visitors: " + string.Join(", ", visitor) + ". ACEUserID: " + acePersonID);
                return AceApi.ExecuteAsync(IsActivePreviewMode(), ae =>
                {
                    // A null or empty list returns an empty success list.
                    if (visitor == null || !visitor.Any())
                    {
                        return ResultModel<IList<string>>.SuccessModelResult(new List<string>(), ErrorCode.NoError);
                    }
                    var list = new List<string>();
                    // Visitors are handled one by one with a fresh visitor object each, so one
                    // visitor's outcome does not block the rest.
                    foreach (var aceVisitorID in visitor)
                    {
                        var aceVisitor = ObjectBuilder.GetACEVisitors(ae);
                        var getVisitorResult = aceVisitor.Get(aceVisitorID);
                        // A visitor already missing from the engine counts as purged.
                        if (API_RETURN_CODES_CS.eRecordNotFound == getVisitorResult)
                        {
                            list.Add(aceVisitorID);
                        }
                        // Other non-eOK results leave the visitor out of the list without failing
                        // the call.
                        if (getVisitorResult == API_RETURN_CODES_CS.eOK)
                        {
                            // Here a deletion date equal to 1 Jan 1900 also counts as deleted,
                            // unlike the checks elsewhere in this file that use a later-than test.
                            if (aceVisitor.GetDateDeleted() >= new DateTime(1900, 1, 1)) // Đã xóa, không cần kiểm tra system
                            {
                                list.Add(aceVisitorID);
                            }
                            else if (!(aceVisitor.DATELASTCARD > date) && !(aceVisitor.ARRIVALDATE > date) && !(aceVisitor.DEPARTDATE > date) && !(aceVisitor.GetDateUpdated() > date) && !(aceVisitor.GetDateCreated() > date))
                            {
                                // Reached only when none of the last card use, arrival, departure,
                                // update and creation dates is later than `date`; the photo is
                                // deleted before the visitor record.
                                aceVisitor.DeletePhoto();
                                aceVisitor.Delete();
                                list.Add(aceVisitorID);
                            }
                        }
                    }
                    // The list holds the IDs that are gone from the engine: missing, already
                    // deleted, or deleted in this call.
                    return ResultModel<IList<string>>.SuccessModelResult(list, ErrorCode.NoError);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<IList<string>>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        /// <summary>
        /// Đưa khách vào danh sách cấm
        /// </summary>
        /// <param name="visit">Hoạt động liên quan</param>
        /// <param name="reason">Lý do (Nếu gửi gửi lockout riêng)</param>
        /// <param name="acePersonID">ACEPersonID của User đang performing</param>
        /// <returns></returns>
        public Task<ResultModel<string>> ToBlacklistAsync(VisitShort visit, string reason, string acePersonID)
        {
            try
            {
                if (IsActivePreviewMode())
                {
                    // Preview mode returns a fixed string as the lockout ID.
                    return Task.FromResult(ResultModel<string>.SuccessModelResult("lockoutID", ErrorCode.NoError));
                }
                Logger.LogInformation("[Custom][ACE SDK] To blacklist, visitorID: " + visit.ACEVisitorID + ". ACEUserID: " + acePersonID);
                return AceApi.ExecuteAsync(IsActivePreviewMode(), ae =>
                {
                    var aceVisitor = ObjectBuilder.GetACEVisitors(ae);
                    var updateStatusResult = aceVisitor.Get(visit.ACEVisitorID);
                    // A visitor with a deletion date later than 1 Jan 1900 is handled as if not
                    // found.
                    if (aceVisitor.GetDateDeleted() > new DateTime(1900, 1, 1))
                    {
                        updateStatusResult = API_RETURN_CODES_CS.eRecordNotFound;
                    }
                    // Stays null when the visit is neither the active one nor the only one, so
                    // that case succeeds with a null lockout ID and adds no lockout.
                    var lockoutID = (string)null;
                    if (updateStatusResult == API_RETURN_CODES_CS.eOK)
                    {
                        if (visit.VisitID == visit.ActiveVisitID || !visit.ActiveVisitID.HasValue) // Chuyến đang hoạt động hoặc chưa có chuyến hoạt động
                        {
                            // Kiểm tra visit đã chứa lockoutID chưa, sau đó mới update
                            // Cần có lockoutID trước mới gửi cho visitor
                            if (!String.IsNullOrEmpty(visit.ACELockoutID))
                            {
                                // Reuses the stored lockout ID only if it is still on the visitor;
                                // Contains is a substring test on the stored string.
                                updateStatusResult = GetLockouts(aceVisitor, out var lockoutIds, out var size);
                                for (var i = 0; i < size; i++)
                                {
                                    if (visit.ACELockoutID.Contains(lockoutIds[i]))
                                    {
                                        lockoutID = visit.ACELockoutID;
                                        break;
                                    }
                                }
                            }
                            // Cần gửi thêm lockout
                            if (String.IsNullOrEmpty(lockoutID))
                            {
                                // A null reason is sent as an empty string.
                                var lockout = new ACELockoutInfo { Reason = reason ?? "" };
                                updateStatusResult = aceVisitor.AddLockout(lockout);
                                // The new lockout's ID is read from the object after AddLockout,
                                // which fills it in.
                                lockoutID = lockout.Id;
                            }
                        }
                    }
                    // Any failure, whether from loading the visitor, reading its lockouts or
                    // adding one, is reported as VisitorHasBeenDeleted.
                    if (updateStatusResult != API_RETURN_CODES_CS.eOK)
                    {
                        return ResultModel<string>.FailureModelResult(ErrorCode.VisitorHasBeenDeleted);
                    }
                    return ResultModel<string>.SuccessModelResult(lockoutID, ErrorCode.NoError);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<string>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }

        }
        /// <summary>
        /// Fills a ten-slot buffer; size goes in as that capacity and callers read it back as the
        /// number of entries to loop over.
        /// </summary>
        private API_RETURN_CODES_CS GetLockouts(IACEVisitors visitor, out string[] lockoutIds, out int size)
        {
            lockoutIds = new string[] { "", "", "", "", "", "", "", "", "", "" };
            size = lockoutIds.Length;
            return visitor.GetAllLockoutIds(lockoutIds, ref size);
        }
        /// <summary>
        /// Xóa khách khỏi danh sách cấm
        /// </summary>
        /// <param name="visit">Chuyến thăm quan liên quan</param>
        /// <param name="isExempt">Chỉ xóa nếu được miễn (Giữ lại nếu không miễn)</param>
        /// <param name="acePersonID">ACEPersonID của User đang performing</param>
        /// <returns></returns>
        public Task<ResultModel> RemoveBlacklistAsync(VisitShort visit, bool isExempt, string acePersonID)
        {
            try
            {
                if (IsActivePreviewMode())
                {
                    // Preview mode reports success without touching the engine.
                    return Task.FromResult(ResultModel.SuccessResult(ErrorCode.NoError));
                }
                Logger.LogInformation("[Custom][ACE SDK] Remove blacklist, visitorID: " + visit.ACEVisitorID + ". ACEUserID: " + acePersonID);
                return AceApi.ExecuteAsync(IsActivePreviewMode(), ae =>
                {
                    var aceVisitor = ObjectBuilder.GetACEVisitors(ae);
                    var updateStatusResult = aceVisitor.Get(visit.ACEVisitorID);
                    // A deleted visitor is treated as not found, which skips all lockout changes.
                    if (aceVisitor.GetDateDeleted() > new DateTime(1900, 1, 1))
                    {
                        updateStatusResult = API_RETURN_CODES_CS.eRecordNotFound;
                    }
                    // When the visitor is missing or deleted, nothing changes but the call still
                    // reports success below.
                    if (updateStatusResult == API_RETURN_CODES_CS.eOK)
                    {
                        // Miễn, cùng chuyến cần xóa
                        if (isExempt)
                        {
                            // An exempt visit clears lockouts only when it is the active visit;
                            // for any other visit they are kept.
                            if (visit.VisitID == visit.ActiveVisitID)
                            {
                                // Nếu không tồn tại sẽ bị lỗi, nên mới kiểm tra.
                                updateStatusResult = GetLockouts(aceVisitor, out var lockoutIds, out var size);
                                for (var i = 0; i < size; i++)
                                {
                                    // Each lockout returned by GetLockouts is deleted; a failing
                                    // DeleteLockout is not checked and does not stop the loop.
                                    aceVisitor.DeleteLockout(lockoutIds[i]);
                                }
                            }
                        }
                        // Không. Xóa tất cả các chuyến liên quan
                        else
                        {
                            // Without exemption every lockout on the visitor is deleted, whichever
                            // visit raised it.
                            updateStatusResult = GetLockouts(aceVisitor, out var lockoutIds, out var size);
                            for (var i = 0; i < size; i++)
                            {
                                aceVisitor.DeleteLockout(lockoutIds[i]);
                            }
                        }
                    }
                    // Success is returned whatever the visitor lookup or GetLockouts returned.
                    return ResultModel.SuccessResult(ErrorCode.NoError);
                });
            }
            catch (Exception ex)
            {
                // Only exceptions raised while building the task are caught here and returned as
                // GeneralException.
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message));
            }

        }
        #endregion
    }
}
