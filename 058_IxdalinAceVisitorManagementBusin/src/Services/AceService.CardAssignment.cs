/*
 * Assigns cards to an ACE visitor and deletes temporary cards through the ACE SDK.
 * AssignmentCardsAsync looks up the requested cards in batches of ten via GetCards and requires
 * every one to be found. It then loads the visitor, attaches the cards not yet linked to a person,
 * and copies the visitor's authorization window onto each attached card. RemoveTempCardsAsync
 * deletes each card record it can fetch and returns the IDs it counts as removed. Both methods
 * return at once in preview mode and run their SDK work inside AceApi.ExecuteAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public partial class AceService : IAceService, IDisposable
    {
        /// <summary>
        /// Assignment of cards visitor
        /// </summary>
        /// <param name="visitorID"></param>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public Task<ResultModel<IList<CardInfo>>> AssignmentCardsAsync(string visitorID, IList<VisitCard> numbers, ConfigurationSystemByGroup defaultVisitDuration, string acePersonID)
        {
            try
            {
                // In preview mode the SDK is not touched and an empty success is returned.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<IList<CardInfo>>.SuccessModelResult(new List<CardInfo>(), ErrorCode.NoError));
                }

                Logger.LogInformation($"[Custom][ACE SDK] Add cards to visit. visitorID: {visitorID}.  Numbers: {String.Join(", ", numbers.Select(n => n.CardNumber))}. ACEUserID: {acePersonID}");

                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    // An empty list succeeds here without any SDK lookups, so it never reaches the
                    // "nothing added" check at the end.
                    if (numbers == null || !numbers.Any())
                    {
                        return ResultModel<IList<CardInfo>>.SuccessModelResult(new List<CardInfo>(), ErrorCode.NoError);
                    }

                    // These are the requested cards in CardInfo form, and the Contains checks
                    // below match them against the lookup results using CardInfo's Equals.
                    var numbersInfo = numbers.Select(n => new CardInfo() { CODEDATA = n.CodeData,
                                                                           CODEDATA2 = n.CodeData2,
                                                                           Number = n.CardNumber,
                                                                           CardTypeID = n.CardTypeID }).ToList();
                    var cardInfos = new List<CardInfo>();
                    // Cards are looked up ten at a time; for example, 23 numbers give passes i =
                    // 0, 1, 2 of 10, 10 and 3 cards.
                    for (int i = 0; i * 10 < numbers.Count; i++)
                    {
                        var result = GetCards(ae, numbers.Skip(i * 10).Take(10).ToList());
                        // A failed batch ends the whole call, and cards found in earlier batches
                        // are discarded.
                        if (result.ResultCode == ResultCode.Failure)
                        {
                            return ResultModel<IList<CardInfo>>.FailureModelResult(result.ErrorCode, result.Errors);
                        }

                        cardInfos.AddRange(result.Model);
                    }

                    // If any requested card is missing from the lookup results, nothing is
                    // assigned and a not-found failure is returned.
                    if (numbersInfo.Any(cn => !cardInfos.Contains(cn)))
                    {
                        var result = ResultModel<IList<CardInfo>>.FailureModelResult();
                        result.IsNotFound = true;

                        Logger?.LogWarning("[ACE SDK] CARDS not found: " +
                            String.Join(",", numbersInfo.Where(cm => !cardInfos.Contains(cm)).Select(dd => dd)));

                        return result;
                    }

                    var visitor = ObjectBuilder.GetACEVisitors(ae);

                    var result1 = new List<CardInfo>();
                    bool hasError = false;
                    var res = visitor.Get(visitorID);

                    // A visitor whose deletion date is after 1900 counts as not found, even when
                    // Get returned eOK.
                    if (visitor.GetDateDeleted() > new DateTime(1900, 1, 1))
                    {
                        res = API_RETURN_CODES_CS.eRecordNotFound;
                    }

                    if (res == API_RETURN_CODES_CS.eOK)
                    {
                        // Only requested cards that have no PersonID are attached. Cards already
                        // linked to a person are skipped without a warning, and if all of them are
                        // skipped the call fails at the final check.
                        foreach (var number in cardInfos.Where(v => v.PersonID == null && numbersInfo.Contains(v)))
                        {
                            var result2 = visitor.AddCard(number.ACECardID);
                            if (result2 == API_RETURN_CODES_CS.eOK)
                            {
                                number.ACEVisitorID = visitorID;
                                // Each attached card carries the visitor's current authorization
                                // window, and a null date stays null.
                                number.AuthFrom = visitor.AUTHFROM == null ? (DateTimeOffset?)null : (DateTimeOffset)visitor.AUTHFROM;
                                number.AuthUntil = visitor.AUTHUNTIL == null ? (DateTimeOffset?)null : (DateTimeOffset)visitor.AUTHUNTIL;
                                result1.Add(number);
                            }
                            else
                            {
                                // A failed AddCard does not stop the loop, so later cards are
                                // still attached. The call still reports a failure at the end,
                                // even though some cards were added.
                                hasError = true;
                                Logger.LogWarning($"[Custom][ACE SDK] System can't add card to visitor. Status: {result2}.  Numbers: {number.Number}.  CODEDATA: {number.CODEDATA}. visitorID: {visitorID}  ACEUserID: {acePersonID}");
                            }
                        }

                        if (result1.Any())
                        {
                            // Once at least one card is attached, the departure date is cleared
                            // and saved, so the visit is no longer marked as departed.
                            visitor.DEPARTDATE = default;
                            visitor.Update();
                        }

                        // An arrival date before 1990 is treated as "not yet arrived". On the
                        // first assignment, arrival is set to now and validity is computed from
                        // defaultVisitDuration.
                        if (visitor.ARRIVALDATE < new DateTime(1990, 1, 1) && result1.Any())
                        {
                            visitor.ARRIVALDATE = DateTime.Now;

                            ValidityTimeOfCards(visitor, null, defaultVisitDuration);

                            visitor.Update();

                            // The authorization window may have changed in ValidityTimeOfCards, so
                            // the returned cards are refreshed from the saved visitor.
                            result1.ForEach(c =>
                            {
                                c.AuthFrom = visitor.AUTHFROM == null ? (DateTimeOffset?)null : (DateTimeOffset)visitor.AUTHFROM;
                                c.AuthUntil = visitor.AUTHUNTIL == null ? (DateTimeOffset?)null : (DateTimeOffset)visitor.AUTHUNTIL;
                            });
                        }
                    }
                    else
                    {
                        // This is reached when Get fails or when the visitor is marked deleted.
                        var result = ResultModel<IList<CardInfo>>.FailureModelResult($"Visitor not found: {visitorID}");
                        result.IsNotFound = true;

                        Logger?.LogWarning($"[ACE SDK] ACEVisitors not found: {visitorID}. Result: {res}");

                        return result;
                    }

                    // Because && binds tighter than ||, this fails on any AddCard error, or when
                    // no card was attached although cards were requested.
                    if (hasError || !result1.Any() && numbers.Count > 0)
                    {
                        var result = ResultModel<IList<CardInfo>>.FailureModelResult(ErrorCode.GeneralException, "The system could not add cards to the visitor");

                        Logger?.LogWarning("[ACE SDK] The system could not add cards to the visitor: " + visitorID);

                        return result;
                    }

                    return ResultModel<IList<CardInfo>>.SuccessModelResult(result1, ErrorCode.NoError);
                });
            }
            catch (Exception e)
            {
                // Only exceptions thrown before ExecuteAsync returns its task are caught here, and
                // they become GeneralException failures.
                Logger.LogError(e, e.Message);

                return Task.FromResult(ResultModel<IList<CardInfo>>.FailureModelResult(ErrorCode.GeneralException, e.Message));
            }
        }

        /// <summary>
        /// Remove temp cards
        /// </summary>
        /// <param name="numbers"></param>
        /// <returns></returns>
        public Task<ResultModel<List<string>>> RemoveTempCardsAsync(IList<VisitCard> numbers, string acePersonID)
        {
            try
            {
                if (IsActivePreviewMode())
                {
                    // Preview mode echoes the requested card IDs back as removed without deleting
                    // anything.
                    return Task.FromResult(ResultModel<List<string>>.SuccessModelResult(numbers.Select(v => v.ACECardID).ToList(), ErrorCode.NoError));
                }

                Logger.LogInformation("[Custom][ACE SDK] Remove temp-cards from visit. Numbers: " + String.Join(", ", numbers.Select(n => n.CardNumber)) + ". ACEUserID: " + acePersonID);

                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    if (numbers == null || !numbers.Any())
                    {
                        return ResultModel<List<string>>.SuccessModelResult(new List<string>(), ErrorCode.NoError);
                    }

                    List<string> toRemove = new();
                    var hasError = false;
                    foreach (var number in numbers)
                    {
                        // A fresh card object is built for each number, so one record's state
                        // never carries over to the next.
                        var card = ObjectBuilder.GetACECards(ae);
                        if (card.Get(number.ACECardID) == API_RETURN_CODES_CS.eOK)
                        {
                            // A failed Delete is not listed as removed, and the call reports a
                            // failure once the other cards are done.
                            var deleteResult = card.Delete();
                            if (deleteResult != API_RETURN_CODES_CS.eOK)
                            {
                                Logger?.LogWarning($"[ACE SDK] The system could not delete card. Status: {deleteResult}. ACECardID: {number.ACECardID}. ACEUserID: {acePersonID}");
                                hasError = true;
                                continue;
                            }
                        }

                        // A card that Get cannot fetch is still listed as removed, just like a
                        // card whose Delete succeeded.
                        toRemove.Add(number.ACECardID);
                    }

                    // One failed delete makes the whole result a failure, and the list of cards
                    // actually deleted is not returned.
                    if (hasError)
                    {
                        return ResultModel<List<string>>.FailureModelResult(ErrorCode.GeneralException, "The system could not delete the cards");
                    }

                    return ResultModel<List<string>>.SuccessModelResult(toRemove, ErrorCode.NoError);
                });
            }
            catch (Exception e)
            {
                // Exceptions thrown while the call is being set up are logged and returned as a
                // GeneralException failure with the exception message.
                Logger.LogError(e, e.Message);

                return Task.FromResult(ResultModel<List<string>>.FailureModelResult(ErrorCode.GeneralException, e.Message));
            }
        }
    }
}
