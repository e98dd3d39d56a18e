/*
 * Looks up access cards in the ACE card tables through a query object and turns the matching rows
 * into CardInfo models. CheckFreeCardAsync and GetFreeCardsAsync each run GetCards inside
 * AceApi.ExecuteAsync, using the access engine that ExecuteAsync passes in, and then reshape its
 * result. The first picks the one card that matches a given code and may be handed out. The second
 * maps a page of unassigned cards to VisitCard objects. GetCards builds the SQL filter, paging
 * clause and joins as strings, runs the query and keeps only rows with no person or with a linked
 * visitor.
 */
using System;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class AceService
    {
        /// <summary>
        /// Check a free card is exited in ACE
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public Task<ResultModel<CardInfo>> CheckFreeCardAsync(VisitCard number)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    // Passing the card as the numbers list makes GetCards filter by its codes and
                    // drop paging, so offset 0 and fetch 10 have no effect here. Free is false, so
                    // cards tied to a person still come back and are judged below.
                    var result = GetCards(ae, new List<VisitCard>() { number }, 0, 10, false);
                    if (result.ResultCode == ResultCode.Success)
                    {
                        // The SQL match is a suffix LIKE, so several rows can come back. This
                        // narrows them to exact equality after TrimZerosCard, comparing CodeData,
                        // and CodeData2 when set, against both code columns of each row, and takes
                        // the first match.
                        var card = result.Model.Where(c=> number.CodeData.TrimZerosCard() == c.CODEDATA.TrimZerosCard()
                        || number.CodeData.TrimZerosCard() == c.CODEDATA2.TrimZerosCard()
                        || (!string.IsNullOrEmpty(number.CodeData2) && (number.CodeData2.TrimZerosCard() == c.CODEDATA.TrimZerosCard()
                        || number.CodeData2.TrimZerosCard() == c.CODEDATA2.TrimZerosCard()))
                        ).FirstOrDefault();

                        // A card is refused when nothing matched, when PersonID is set and
                        // IsUseByVisitor is false, or when CardTypeID is 1, which GetCards assigns
                        // to the mobile card type.
                        if (card == null || (card.PersonID != null && !card.IsUseByVisitor) || card.CardTypeID == 1)
                        {
                            var notFoundResult = ResultModel<CardInfo>.FailureModelResult(ErrorCode.CardNotFound);
                            // IsNotFound lets callers tell a refused card from a query failure,
                            // which returns GeneralException below without this flag.
                            notFoundResult.IsNotFound = true;
                            Logger?.LogWarning($"[ACE SDK] CARD not found: {number}");
                            return notFoundResult;
                        }
                        return ResultModel<CardInfo>.SuccessModelResult(card, ErrorCode.NoError);
                    }

                    // Query failures from GetCards are passed on with their error messages under
                    // GeneralException.
                    return ResultModel<CardInfo>.FailureModelResult(ErrorCode.GeneralException, result.Errors);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel <CardInfo>.FailureModelResult(ErrorCode.GeneralException, new[] { ex.Message }));
            }
        }

        /// <summary>
        /// Return free cards
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="fetch"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        public Task<ResultModel<IList<VisitCard>>> GetFreeCardsAsync(int offset = 0, int fetch = 10, string search = null)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    // Free restricts the rows to cards with no person and a usage type value other
                    // than '6'. With no numbers list, offset and fetch page the rows and search
                    // filters them by card number.
                    var result = GetCards(ae, null, offset, fetch, true, search);
                    if (result.ResultCode == ResultCode.Success)
                    {
                        // Each row becomes a VisitCard typed as a plastic card, keeping its number
                        // and both code values.
                        return ResultModel<IList<VisitCard>>.SuccessModelResult(result.Model
                            .Select(c => new VisitCard(c.Number, c.CODEDATA, c.CODEDATA2, Enums.CardTypeEnum.PlasticCard))
                            .ToList(), ErrorCode.NoError);
                    }

                    return ResultModel<IList<VisitCard>>.FailureModelResult(result.Errors);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<IList<VisitCard>>.FailureModelResult(ErrorCode.GeneralException, new[] { ex.Message }));
            }
        }

        /// <summary>
        /// Actions : Get all Card working with the system
        /// Fetching data from [ACE_APPSERVER ] database Table Cards
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="fetch"></param>
        /// <param name="numbers">For checking a card in list or not</param>
        /// <param name="free">Check is free or not</param>
        /// <returns></returns>
        ResultModel<IList<CardInfo>> GetCards(IAccessEngine ae,IList<VisitCard> numbers, int offset = 0, int fetch = 10, bool free = false, string search = null, string aceCardID = null)
        {
            // The query object is disposed when the method returns, after all rows have been read.
            using var query = ObjectBuilder.GetACEQuery(ae);
            string filterMutilpleCards = "";
            // Default ordering pages with OFFSET/FETCH: offset 20 and fetch 10 give rows 21 to 30
            // ordered by CARDNO.
            string orderByClause = "CARDNO OFFSET " + offset + " ROWS FETCH NEXT " + fetch + " ROWS ONLY";
            if (numbers != null && numbers.Any())
            {
                var allCodeDatas = new List<string>();
                foreach (var card in numbers)
                {
                    var secondaryCodeParam = "";
                    if (!string.IsNullOrEmpty(card.CodeData2.TrimZerosCard()))
                    {
                        // When set, CodeData2 adds two more alternatives, so a card matches if
                        // either of its codes ends either column.
                        secondaryCodeParam = $" or ( CONVERT(VARCHAR(max), [CODEDATA], 2) like '%{card.CodeData2.TrimZerosCard().Replace("'", "''")}' ) or ( CONVERT(VARCHAR(max), [CODEDATA2], 2) like '%{card.CodeData2.TrimZerosCard().Replace("'", "''")}' )";
                    }
                    // CONVERT with style 2 renders the column as hex text without a 0x prefix. The
                    // leading wildcard means the trimmed code only has to end the stored value,
                    // and single quotes are doubled for the SQL literal.
                    allCodeDatas.Add($@" ( ( CONVERT(VARCHAR(max), [CODEDATA], 2) like '%{card.CodeData.TrimZerosCard()?.Replace("'", "''")}' ) or ( CONVERT(VARCHAR(max), [CODEDATA2], 2) like '%{card.CodeData.TrimZerosCard()?.Replace("'", "''")}' ) {secondaryCodeParam}  ) ");
                }
                filterMutilpleCards = " and (" + string.Join(" or ", allCodeDatas) + ")";
                // With a card list, paging is dropped, so every matching row is returned.
                orderByClause = "CARDNO";
            }

            // Only rows with STATUS 1 and no deletion date are considered, in every mode.
            string filter = "[STATUS] = 1 and [DATEDELETED] is null " + filterMutilpleCards;
            if (free)
            {
                filter += " and [CARDS].[PERSID] is null ";
                filter += " and [CARDUSAGETYPES].[VALUE] <> '6' ";
            }

            if(!string.IsNullOrEmpty(search))
            {
                // Single and double quotes in search become % wildcards rather than being escaped,
                // so they match any characters.
                filter += " and ([CARDS].[CARDNO] like '%" + search.Replace("'", "%").Replace("\"", "%") + "%') ";
            }

            
            if (!string.IsNullOrEmpty(aceCardID))
            {
                // When given, aceCardID narrows the result to a single CARDID.
                filter += " and [CARDS].[CARDID] = '" + aceCardID.Replace("'", "''") + "'" ; 
            }

            if (!string.IsNullOrEmpty(search))
            {
                filter += " and ([CARDS].[CARDNO] like '%" + search.Replace("'", "%").Replace("\"", "%") + "%') ";
            }

            // VISITORS is left-joined on the person ID, so ISVISITORS is 1 and VISID is filled
            // only when the card's holder is a visitor. CARDUSAGETYPES supplies the type value as
            // CARDTYPE.
            var result = query.Select(@"[CARDS].[CARDID]
                    ,[CARDS].[PERSID]
                    ,[CARDS].[CARDNO]
                    ,[CARDS].[CODEDATA]
                    ,[CARDS].[CODEDATA2]
                    ,[CARDUSAGETYPES].[VALUE] [CARDTYPE]
                    ,CASE WHEN  v.[PERSID] is not null THEN  1 ELSE  0 END  as ISVISITORS
                    ,v.[VISID]",
                $"[CARDS] left join [VISITORS] as v on v.PERSID = [CARDS].PERSID" + Environment.NewLine +
                $@"   left join [CARDUSAGETYPES] on [CARDS].[USAGETYPEID] = [CARDUSAGETYPES].[USAGETYPEID]",
                filter, orderByClause);
            // Any return code other than eOK is logged and turned into a GeneralException failure.
            if (result == API_RETURN_CODES_CS.eOK)
            {
                List<CardInfo> cards = new List<CardInfo>();
                while (query.FetchNextRow())
                {
                    var data = GetRowData(query);
                    // CardTypeID is 1 for the mobile card type and 0 otherwise, and
                    // CheckFreeCardAsync refuses type 1.
                    var card = new CardInfo()
                    {
                        Number = data["CARDNO"],
                        CODEDATA = data["CODEDATA"],
                        CODEDATA2 = data["CODEDATA2"],
                        ACECardID = data["CARDID"],
                        PersonID = data["PERSID"],
                        ACEVisitorID = data["VISID"],
                        CardTypeID = data["CARDTYPE"] == MobileCardType ? 1 : 0
                    };
                    // Cards held by a person who is not a visitor are dropped, so callers see only
                    // unassigned cards and visitor cards. With free set, the PERSID filter already
                    // leaves only unassigned ones.
                    if (card.PersonID == null || card.ACEVisitorID != null) // Check into the Visitor or got into free Card
                    {
                        cards.Add(card);
                    }
                }
                return ResultModel<IList<CardInfo>>.SuccessModelResult(cards, ErrorCode.NoError);
            }
            else
            {
                Logger?.LogError($"[ACE SDK] Fetch data [CARDS] got the result [{result}]");
                return ResultModel<IList<CardInfo>>.FailureModelResult(ErrorCode.GeneralException, $"[ACE SDK] Fetch data [CARDS] got the result [{result}]");
            }
        }
    }
}
