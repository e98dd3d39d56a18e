/*
 * Reads and writes visitor and card records through the ACE SDK. Two methods query visitor data to
 * detect changes, and two create or delete mobile cards. Each public method passes a lambda to
 * AceApi.ExecuteAsync; the lambda receives the SDK session, builds SDK objects from it via
 * ObjectBuilder, and turns SDK return codes into ResultModel successes or failures. Query rows
 * become dictionaries keyed by upper-cased column name through GetRowData, and date strings are
 * parsed only after probing which culture the SDK uses to format dates. Card creation and removal
 * return early, without touching the SDK, when the current HTTP user carries the preview-mode
 * claim.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging.Abstractions;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class AceService : IAceService, IDisposable
    {
        /// <summary>
        /// Builds a change token for one visitor: the three effective update timestamps of its
        /// visitor, person and access-control person rows, joined as one string. A caller can
        /// compare it with a stored token; if any of the three rows changes, the string changes.
        /// </summary>
        public Task<ResultModel<string>> GetVisitorDateUpdateAsync(string aceVisitorID)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    using var query = ObjectBuilder.GetACEQuery(ae);
                    // ISNULL falls back to the creation time, so a row that was never updated
                    // still yields a timestamp instead of null.
                    const string selectColumns = @"
       [VISITORS].[VISID]
      ,ISNULL([VISITORS].[DATEUPDATED] , [VISITORS].[DATECREATED]) [DATEUPDATED]
      ,ISNULL([PERSONS].[DATEUPDATED] , [PERSONS].[DATECREATED]) [PERSONS_DATEUPDATED]
      ,ISNULL([ACPERSONS].[DATEUPDATED] , [ACPERSONS].[DATECREATED]) [ACPERSONS_DATEUPDATED]
";
                    // Inner joins mean a visitor with no matching PERSONS or ACPERSONS row returns
                    // no row and ends as ItemNotFound.
                    const string selectTables = @"[VISITORS] inner join [PERSONS] on [PERSONS].[PERSID]=[VISITORS].[PERSID]
                       inner join [ACPERSONS] on [ACPERSONS].[PERSID]=[VISITORS].[PERSID]
";
                    // Single quotes in the ID are doubled so the value stays inside one SQL string
                    // literal; for example, the ID a'b becomes 'a''b'.
                    var whereEquals = $" [VISITORS].[VISID] = '{aceVisitorID?.Replace("'", "''")}'";
                    var retCode = query.Select(selectColumns, selectTables, whereEquals);
                    if (retCode == API_RETURN_CODES_CS.eOK)
                    {
                        // Only the first fetched row is read; the VISID filter is expected to
                        // match at most one visitor.
                        if (query.FetchNextRow())
                        {
                            var rowData = GetRowData(query);
                            // Plain string concatenation, so a null column value adds nothing and
                            // the other two values are still joined.
                            return ResultModel<string>.SuccessModelResult(
                                rowData["DATEUPDATED"] +
                                rowData["PERSONS_DATEUPDATED"] +
                                rowData["ACPERSONS_DATEUPDATED"],
                                ErrorCode.NoError);
                        }
                        return ResultModel<string>.FailureModelResult(ErrorCode.ItemNotFound);
                    }
                    else
                    {
                        // Any non-OK return code from Select is reported as a general exception
                        // carrying this message, not as not-found.
                        var msg = $"[ACE SDK] Fetch data [VISITORS] got the result [{retCode}]";
                        Logger?.LogError(msg);
                        return ResultModel<string>.FailureModelResult(ErrorCode.GeneralException, new[] { msg });
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<string>.FailureModelResult(ErrorCode.GeneralException, new string[] { ex.Message }));
            }
        }

        /// <summary>
        /// Returns visitors whose visitor, person or access-control person row was created or
        /// updated at or after lastCheckTime, one entry per non-deleted card. It includes class,
        /// card fields and parsed visit dates. With TOP 1000, one call yields at most 1000 rows.
        /// </summary>
        public Task<ResultModel<List<AceUpdateVisitor>>> GetActiveVisitsAsync(DateTime lastCheckTime)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    using var query = ObjectBuilder.GetACEQuery(ae);

                    // The components are not zero-padded, and milliseconds are dropped. A row
                    // changed in the same second as lastCheckTime still satisfies the >= filter
                    // below.
                    var timeStr = $"{lastCheckTime.Year}-{lastCheckTime.Month}-{lastCheckTime.Day} {lastCheckTime.Hour}:{lastCheckTime.Minute}:{lastCheckTime.Second}";
                    // CHECKCULTUREINFO is a fixed, known datetime selected only so that its
                    // returned text shows which date format the SDK uses for this connection.
                    const string selectColumns = @" TOP 1000
       [VISITORS].[VISID]
      ,ISNULL([VISITORS].[DATEUPDATED] , [VISITORS].[DATECREATED]) [DATEUPDATED]
      ,ISNULL([PERSONS].[DATEUPDATED] , [PERSONS].[DATECREATED]) [PERSONS_DATEUPDATED]
      ,ISNULL([ACPERSONS].[DATEUPDATED] , [ACPERSONS].[DATECREATED]) [ACPERSONS_DATEUPDATED]

      ,[PERSONS].[PERSCLASSID]
      ,ISNULL([PERSCLASSES].[DISPLAYTEXTCUSTOMER], [PERSCLASSES].[DISPLAYTEXT]) [PERSCLASSNAME]

      ,[VISITORS].[PERSID]
      ,[VISITORS].[IDENTIFIEDBY]
      ,[VISITORS].[IDENTPAPER]
      ,[VISITORS].[PASSPORTNO]
      ,[VISITORS].[ATTENDANTID]
      ,[VISITORS].[VISITEDPID]
      ,[VISITORS].[REASON]
      ,[VISITORS].[LOCATION]
      ,[VISITORS].[REMARKS]
      ,[VISITORS].[AUTHFROM]
      ,[VISITORS].[AUTHUNTIL]
      ,[VISITORS].[ARRIVALEXPECTED]
      ,[VISITORS].[DEPARTEXPECTED]
      ,[VISITORS].[ARRIVALDATE]
      ,[VISITORS].[DEPARTDATE]

	  ,[CARDS].[CARDID]
      ,[CARDS].[CARDNO]
      ,[CARDS].[CODEDATA]
      ,[CARDS].[VALIDFROM]
      ,[CARDS].[VALIDUNTIL]
      ,[CARDS].[STATUS]
      ,[CARDS].[DATEDELETED]
      ,[CARDS].[CODEDATA2]
      ,[CARDS].[CODEDATA3]
      ,[CARDS].[CODEDATA4]
      ,[CARDUSAGETYPES].[VALUE] [CARDTYPE]

      ,CAST('2021-01-16 13:20:00.000' AS datetime) AS 'CHECKCULTUREINFO'
";
                    // The left join to CARDS keeps only cards with no DATEDELETED. A visitor with
                    // two such cards yields two rows, and a visitor with none yields one row whose
                    // card columns are null.
                    const string selectTables = @"[VISITORS] inner join [PERSONS] on [PERSONS].[PERSID]=[VISITORS].[PERSID]
                       inner join [ACPERSONS] on [ACPERSONS].[PERSID]=[VISITORS].[PERSID]
left join  [CARDS] on ([CARDS].[PERSID] = [VISITORS].[PERSID] and ([CARDS].[DATEDELETED] is null))
left join  [PERSCLASSES] on [PERSCLASSES].[PERSCLASSID] = [PERSONS].[PERSCLASSID]
left join  [CARDUSAGETYPES] on [CARDS].[USAGETYPEID] = [CARDUSAGETYPES].[USAGETYPEID]
";
                    // A row qualifies if any one of the three effective timestamps reaches the
                    // cutoff, so a change to the person alone is enough.
                    var whereEquals = $" (ISNULL( [VISITORS].[DATEUPDATED] , [VISITORS].[DATECREATED]) >= '{timeStr}') or\r\n              (ISNULL( [PERSONS].[DATEUPDATED] , [PERSONS].[DATECREATED]) >= '{timeStr}')  or\r\n              (ISNULL( [ACPERSONS].[DATEUPDATED] , [ACPERSONS].[DATECREATED]) >= '{timeStr}') ";

                    // The fourth argument is the visitor's effective update time, the same ISNULL
                    // expression used in the columns and filter.
                    var retCode = query.Select(selectColumns, selectTables, whereEquals, "ISNULL([VISITORS].[DATEUPDATED] , [VISITORS].[DATECREATED])");
                    if (retCode == API_RETURN_CODES_CS.eOK)
                    {
                        var result = new List<AceUpdateVisitor>();
                        // Every fetched row becomes its own AceUpdateVisitor, so one visitor can
                        // appear several times, once per card.
                        while (query.FetchNextRow())
                        {
                            var rowData = GetRowData(query);
                            // Indexing rowData by a column name throws KeyNotFoundException if
                            // GetRowData left that column out because its value fetch failed.
                            var aceVisitor = new AceUpdateVisitor()
                            {
                                ACEVisitorID = rowData["VISID"],
                                ACEPersonID = rowData["PERSID"],
                                PERSCLASSID = rowData["PERSCLASSID"],
                                PERSCLASSNAME = rowData["PERSCLASSNAME"],
                                CARDID = rowData["CARDID"],
                                CARDNO = rowData["CARDNO"],
                                CODEDATA = rowData["CODEDATA"],
                                STATUS = rowData["STATUS"],
                                CODEDATA2 = rowData["CODEDATA2"],
                                CODEDATA3 = rowData["CODEDATA3"],
                                CODEDATA4 = rowData["CODEDATA4"],
                                CARDTYPE = rowData["CARDTYPE"] == MobileCardType ? CardTypeEnum.MobileAccess : CardTypeEnum.PlasticCard,
                                DateLastUpdate = rowData["DATEUPDATED"] + rowData["PERSONS_DATEUPDATED"] + rowData["ACPERSONS_DATEUPDATED"],
                            };

                            // The culture is probed again for every row. The first attempt is
                            // de-de; if the probe text does not parse in it, en-US is used for all
                            // date fields of that row.
                            var culture = new System.Globalization.CultureInfo("de-de");
                            try
                            {
                                // The parsed value is discarded; the call only tests whether the
                                // culture can read the probe date.
                                DateTime.Parse(rowData["CHECKCULTUREINFO"], culture);
                            }
                            catch
                            {
                                culture = new System.Globalization.CultureInfo("en-US");
                                Logger.LogTrace($"[Custom][ACE SDK] Switch to the American. CHECKCULTUREINFO: " + rowData["CHECKCULTUREINFO"]);
                                // If the probe fails in en-US too, this Parse throws out of the
                                // loop and no result list is returned.
                                DateTime.Parse(rowData["CHECKCULTUREINFO"], culture);
                            }
                            // Values starting with 00.00 or 00/00/ are the zero-date text in the
                            // two supported formats and are skipped. The property then keeps its
                            // default, as it does for null.
                            if ((rowData["ARRIVALDATE"] != null) && !rowData["ARRIVALDATE"].StartsWith("00.00") && !rowData["ARRIVALDATE"].StartsWith("00/00/"))
                            {
                                try
                                {
                                    // A value that fails to parse is logged and left unset, so one
                                    // bad date does not drop the visitor.
                                    aceVisitor.ARRIVALDATE = DateTime.Parse(rowData["ARRIVALDATE"], culture);
                                }
                                catch
                                {
                                    Logger.LogError($"[Custom][ACE SDK] Parse ARRIVALDATE " + rowData["ARRIVALDATE"]);
                                }
                            }
                            if ((rowData["DEPARTDATE"] != null) && !rowData["DEPARTDATE"].StartsWith("00.00") && !rowData["DEPARTDATE"].StartsWith("00/00/"))
                            {
                                try
                                {
                                    aceVisitor.DEPARTDATE = DateTime.Parse(rowData["DEPARTDATE"], culture);
                                }
                                catch
                                {
                                    Logger.LogError($"[Custom][ACE SDK] Parse DEPARTDATE " + rowData["DEPARTDATE"]);
                                }
                            }
                            if ((rowData["ARRIVALEXPECTED"] != null) && !rowData["ARRIVALEXPECTED"].StartsWith("00.00") && !rowData["ARRIVALEXPECTED"].StartsWith("00/00/"))
                            {
                                try
                                {
                                    aceVisitor.ARRIVALEXPECTED = DateTime.Parse(rowData["ARRIVALEXPECTED"], culture);
                                }
                                catch
                                {
                                    Logger.LogError($"[Custom][ACE SDK] Parse ARRIVALEXPECTED " + rowData["ARRIVALEXPECTED"]);
                                }
                            }
                            if ((rowData["DEPARTEXPECTED"] != null) && !rowData["DEPARTEXPECTED"].StartsWith("00.00") && !rowData["DEPARTEXPECTED"].StartsWith("00/00/"))
                            {
                                try
                                {
                                    aceVisitor.DEPARTEXPECTED = DateTime.Parse(rowData["DEPARTEXPECTED"], culture);
                                }
                                catch
                                {
                                    Logger.LogError($"[Custom][ACE SDK] Parse DEPARTEXPECTED " + rowData["DEPARTEXPECTED"]);
                                }
                            }
                            if ((rowData["DATEDELETED"] != null) && !rowData["DATEDELETED"].StartsWith("00.00") && !rowData["DATEDELETED"].StartsWith("00/00/"))
                            {
                                try
                                {
                                    // IsDELETED is set only from a parseable date whose year is
                                    // after 1900. Null, zero-date or unparseable values leave it
                                    // at its default.
                                    aceVisitor.IsDELETED = DateTime.Parse(rowData["DATEDELETED"], culture).Year > 1900;
                                }
                                catch
                                {
                                    Logger.LogError($"[Custom][ACE SDK] Parse DATEDELETED " + rowData["DATEDELETED"]);
                                }
                            }
                            if ((rowData["AUTHFROM"] != null) && !rowData["AUTHFROM"].StartsWith("00.00") && !rowData["AUTHFROM"].StartsWith("00/00/"))
                            {
                                try
                                {
                                    aceVisitor.AUTHFROM = DateTime.Parse(rowData["AUTHFROM"], culture);
                                }
                                catch
                                {
                                    Logger.LogError($"[Custom][ACE SDK] Parse AUTHFROM " + rowData["AUTHFROM"]);
                                }
                            }
                            if ((rowData["AUTHUNTIL"] != null) && !rowData["AUTHUNTIL"].StartsWith("00.00") && !rowData["AUTHUNTIL"].StartsWith("00/00/"))
                            {
                                try
                                {
                                    aceVisitor.AUTHUNTIL = DateTime.Parse(rowData["AUTHUNTIL"], culture);
                                }
                                catch
                                {
                                    Logger.LogError($"[Custom][ACE SDK] Parse AUTHUNTIL " + rowData["AUTHUNTIL"]);
                                }
                            }
                            // The entry is added even if some dates could not be parsed.
                            result.Add(aceVisitor);

                        }
                        // An empty list is still a success when no row matches the cutoff.
                        return ResultModel<List<AceUpdateVisitor>>.SuccessModelResult(result, ErrorCode.NoError);
                    }
                    else
                    {
                        var msg = $"[ACE SDK] Fetch data [PERSONS] got the result [{retCode}]";
                        Logger?.LogError(msg);
                        return ResultModel<List<AceUpdateVisitor>>.FailureModelResult(ErrorCode.GeneralException, new[] { msg });
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<List<AceUpdateVisitor>>.FailureModelResult(ErrorCode.GeneralException, new string[] { ex.Message }));
            }
        }

        /// <summary>
        /// Creates a mobile card through the SDK and returns its data with an authorization window.
        /// The window comes from the visitor record, falling back to the current time plus a
        /// configured number of hours. A visitor that is not approved gets no person ID and is
        /// flagged as a temporary card.
        /// </summary>
        public Task<ResultModel<CardInfo>> CreateCardMobile(
            string aceVisitorID, string acePersonID,
            bool isApproved, ConfigurationSystemByGroup defaultVisitDuration)
        {
            try
            {
                // In preview mode, the returned card has random GUIDs for its ID and code data,
                // and nothing is created in the SDK.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<CardInfo>.SuccessModelResult(
                new CardInfo()
                {
                    ACECardID = Guid.NewGuid().ToString(),
                    CODEDATA = Guid.NewGuid().ToString()
                },
                ErrorCode.NoError));
                }
                Logger.LogInformation($"[Custom][ACE SDK] Create mobile-card for visitor {aceVisitorID}. ACEUserID: {acePersonID}");
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    // The license check runs before any visitor lookup, so a license refusal
                    // returns its own error code and errors unchanged.
                    var licenseVer = LicenseMobileCanCreateNewVerification(ae);
                    if (licenseVer.ResultCode != ResultCode.Success)
                    {
                        return ResultModel<CardInfo>.FailureModelResult(licenseVer.ErrorCode, licenseVer.Errors, false);
                    }

                    // The visitor record fetched here also supplies the AUTHFROM, AUTHUNTIL and
                    // DEPARTEXPECTED values used further down.
                    var query = ObjectBuilder.GetACEVisitors(ae);
                    var retCode = query.Get(aceVisitorID);
                    if (retCode != API_RETURN_CODES_CS.eOK)
                    {
                        var msg = $"[ACE SDK] Fetch data [ACEVisitors] got the result [{retCode}]";
                        Logger?.LogError(msg);
                        return ResultModel<CardInfo>.FailureModelResult(GetErrorCode(retCode), new[] { msg });
                    }

                    // For an unapproved visitor, an empty person ID is passed to
                    // AutoCreateMobileCard, and the card is later marked IsTempCard.
                    var personID = isApproved ? query.GetPersonId() : "";
                    var acePersons = ObjectBuilder.GetACEPersons(ae);
                    var cardID = "";
                    // cardID is filled in by reference with the ID of the new card, which is then
                    // used to read the card back.
                    retCode = acePersons.AutoCreateMobileCard(personID, ref cardID);
                    if (retCode != API_RETURN_CODES_CS.eOK)
                    {
                        var msg = $"[ACE SDK] Fetch data [AutoCreateMobileCard] got the result [{retCode}]";
                        Logger?.LogError(msg);
                        return ResultModel<CardInfo>.FailureModelResult(GetErrorCode(retCode), new[] { msg });
                    }
                    // First throws InvalidOperationException if GetCards returns no card for the
                    // new ID.
                    var card = GetCards(ae, null, 0, 10, false, null, cardID).Model.First();

                    // A configured value that is not an integer falls back to 8 hours. With a
                    // value of "4", no AUTHFROM and no valid DEPARTEXPECTED, the card runs from
                    // now until now plus 4 hours.
                    if (!int.TryParse(defaultVisitDuration.Value, out int hours))
                    {
                        hours = 8;
                    }
                    var authFrom = query.AUTHFROM ?? DateTimeOffset.Now;
                    DateTimeOffset authUntil;
                    // A DEPARTEXPECTED at or before the year-1900 cutoff counts as unset, and the
                    // window is computed from authFrom instead.
                    if (query.DEPARTEXPECTED > new DateTime(1900, 1, 1))
                    {
                        authUntil = query.DEPARTEXPECTED;
                    }
                    else
                    {
                        authUntil = authFrom.AddHours(hours);
                    }
                    // An AUTHUNTIL set on the visitor overrides both DEPARTEXPECTED and the
                    // computed duration.
                    var aceCard = new CardInfo()
                    {
                        ACECardID = cardID,
                        ACEVisitorID = aceVisitorID,
                        Number = card.Number,
                        CODEDATA = card.CODEDATA,
                        CODEDATA2 = card.CODEDATA2,
                        AuthUntil = query.AUTHUNTIL ?? authUntil,
                        CardTypeID = (int)CardTypeEnum.MobileAccess,
                        AuthFrom = authFrom,
                        IsTempCard = !isApproved
                    };
                    return ResultModel<CardInfo>.SuccessModelResult(aceCard, ErrorCode.NoError);
                });

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<CardInfo>.FailureModelResult(ErrorCode.GeneralException, new string[] { ex.Message }));
            }
        }

        /// <summary>
        /// Deletes a card by its ID. A card that cannot be fetched is treated as already gone, and
        /// the call still reports success.
        /// </summary>
        public Task<ResultModel> RemoveCardMobile(string aceCardID)
        {
            try
            {
                // In preview mode, this returns success without any SDK call.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel.SuccessResult(ErrorCode.NoError));
                }
                Logger.LogInformation($"[Custom][ACE SDK] Remove mobile-card for visitor. Reason: couldn't create a card on MobileAccess side");
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    var query = ObjectBuilder.GetACECards(ae);
                    var retCode = query.Get(aceCardID);
                    // Delete runs only when Get returned OK. The result of Delete does not change
                    // the success returned below.
                    if (retCode == API_RETURN_CODES_CS.eOK)
                    {
                        query.Delete();
                    }
                    return ResultModel.SuccessResult(ErrorCode.NoError);
                });

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel.FailureResult(ErrorCode.GeneralException, new string[] { ex.Message }));
            }
        }
        /// <summary>
        /// Converts the current row of a query into a dictionary keyed by upper-cased column name,
        /// with SQL NULL stored as a null value. Every column must have a name, or an
        /// AceSDKException is thrown.
        /// </summary>
        private IDictionary<string, string> GetRowData(IACEQuery aceQuery)
        {
            var result = new Dictionary<string, string>();
            // GetNumColumns is called again on each iteration of the loop.
            for (int numCol = 0; numCol < aceQuery.GetNumColumns(); ++numCol)
            {
                var columnValue = new ACEColumnValue();
                var columnDescr = new ACEColumnDescription();
                var retCode = aceQuery.GetRowData(numCol, columnValue);
                aceQuery.GetRowDescription(numCol, columnDescr);
                // The name check runs before the return code is examined, so an unnamed column
                // throws even if its value was read.
                if (string.IsNullOrEmpty(columnDescr.columnName))
                {
                    throw new AceSDKException("[ACE SDK] Invalid request to ACEQuery. Specifies names for all columns", retCode, false);
                }
                // A column whose value fetch fails is logged and left out of the dictionary, not
                // stored as null.
                if (retCode == API_RETURN_CODES_CS.eOK)
                {
                    if (!columnValue.isNull)
                    {
                        // Dictionary.Add throws if two columns share a name after upper-casing, so
                        // query column aliases must be unique.
                        result.Add(columnDescr.columnName.ToUpper(), columnValue.value);
                    }
                    else
                    {
                        result.Add(columnDescr.columnName.ToUpper(), null);
                    }
                }
                else
                {
                    var msg = $"[ACE SDK] Fetch value-data in column [{numCol}] got the result [{retCode}]";
                    Logger?.LogError(msg);
                }
            }
            return result;
        }

        /// <summary>
        /// Reports whether the current HTTP user carries the claim IsActivePreviewMode with the
        /// value "1".
        /// </summary>
        private bool IsActivePreviewMode()
        {
            // Without a scope factory, preview mode is always off.
            if (ScopeFactory == null)
                return false;

            try
            {
                // A new scope is created on each call to resolve IHttpContextAccessor; the
                // HttpContext it exposes belongs to the current request, not to the scope.
                using (var scope = ScopeFactory.CreateScope())
                {
                    var httpContext = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext;
                    // A missing HttpContext, a missing user or a missing claim all yield null
                    // here, which compares unequal to "1".
                    var activePreviewModeClaim = httpContext?.User?.Claims?.FirstOrDefault(f => f.Type == "IsActivePreviewMode");
                    return (activePreviewModeClaim?.Value == "1");
                }
            }
            catch
            {
                // Any failure while resolving the accessor or reading claims is treated as preview
                // mode off.
                return false;
            }
        }

        /// <summary>
        /// Maps SDK return codes to service error codes. Only eInvalidLicense gets its own code,
        /// MobileAccessBackendUnavailable; every other code becomes GeneralException.
        /// </summary>
        private ErrorCode GetErrorCode(API_RETURN_CODES_CS returnCode)
        {
            if (returnCode == API_RETURN_CODES_CS.eInvalidLicense)
                return ErrorCode.MobileAccessBackendUnavailable;

            return ErrorCode.GeneralException;
        }


        #region IDisposable Support
        /// <summary>
        /// disposedValue makes a second call a no-op. Exceptions thrown by AceApi.Dispose are
        /// swallowed, so disposal always completes and sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // AceApi is released only on the explicit Dispose path, not when disposing is
                // false.
                if (disposing && AceApi != null)
                {
                    try
                    {
                        AceApi.Dispose();
                    }
                    catch
                    {
                    }
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// Disposes AceApi and suppresses finalization, since the cleanup has already run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private static readonly object cachedLockLicense = new object();
        #endregion
    }
}
