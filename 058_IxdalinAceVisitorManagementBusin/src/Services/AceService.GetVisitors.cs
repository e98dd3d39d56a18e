/*
 * Reads visitor and company records from the ACE access engine, maps result rows into AceVisitor
 * and Company models, and also checks licenses, deletes visitors and saves companies. Engine work
 * runs inside callbacks passed to AceApi.ExecuteAsync, which supplies the engine handle. Queries
 * come from ObjectBuilder.GetACEQuery, and GetRowData turns each fetched row into a column-name
 * dictionary before mapping. Most methods report failures as ResultModel failure values, logging
 * the ACE return code or the exception message. A successful license check is shared across calls
 * through the memory cache, and a lock ensures only one caller refreshes it at a time.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class AceService : IAceService, IDisposable
    {
        /// <summary>
        /// Get visitor async
        /// </summary>
        /// <param name="search">Search by (fields [PERSONS].[LASTNAME], [PERSONS].[FIRSTNAME])</param>
        /// <param name="fetch">The count of fetch rows</param>
        /// <returns></returns>
        public Task<ResultModel<List<AceVisitor>>> GetVisitorsAsync(string search, int fetch)
        {
            // Catches exceptions thrown by the call that starts ExecuteAsync and returns them as
            // an already completed failure task, so callers always get a ResultModel.
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                    {
                        // An empty filter leaves only the "not deleted" condition, so a blank or
                        // null search returns the first fetch rows ordered by last name.
                        var filter = string.Empty;
                        // Trimming here also changes the captured search used by the in-memory
                        // refinement after the rows are fetched.
                        search = (search ?? "").Trim();
                        if (!string.IsNullOrEmpty(search))
                        {
                            // The term is tested three ways: an exact VISID match, or a substring
                            // of "last first additional" or of "first last additional". ISNULL
                            // keeps a missing name part from making the whole concatenation null.
                            // Each single or double quote in the term becomes %, so "O'Neil" turns
                            // into a pattern that matches any characters at that position.
                            filter = @$" and ( ([VISITORS].[VISID]=N'{search.Replace("'", "%").Replace("\"", "%")}') or (ISNULL([PERSONS].[LASTNAME],'') + ' ' +ISNULL([PERSONS].[FIRSTNAME],'')+ ' ' +ISNULL([PERSONS].[ADDITIONALLASTNAME],'') like N'%{search.Replace("'", "%").Replace("\"", "%")}%') or (ISNULL([PERSONS].[FIRSTNAME],'') + ' ' +ISNULL([PERSONS].[LASTNAME],'')+ ' ' +ISNULL([PERSONS].[ADDITIONALLASTNAME],'') like N'%{search.Replace("'", "%").Replace("\"", "%")}%'))";
                        }

                        using (var q = ObjectBuilder.GetACEQuery(ae))
                        {
                            // TOP limits the rows before the in-memory refinement below, so the
                            // returned list can be shorter than fetch. Deleted persons are
                            // excluded, and rows are ordered by last name.
                            var result = q.Select($@"TOP {fetch}
                         [VISITORS].[PERSID]
                        ,[VISITORS].[VISID]
                        ,[PERSONS].[LASTNAME]  
                        ,[PERSONS].[FIRSTNAME]
                        ,[PERSONS].[ADDITIONALLASTNAME]
,[PERSONS].[DATEOFBIRTH]  
,[COMPANIES].[NAME] COMPANYNAME
,[PERSONS].[PHONEPRIVATE]
  ,[PERSONS].[STATUS]
	  ,[PERSONS].[DATEDELETED]
	  ,[PERSONS].[EMAIL]
	  ,[PERSONS].[NUMBERPLATE]
	  ,[PERSONS].[CITY]
	  ,[PERSONS].[COUNTRY]
	  ,[VISITORS].[LOCATION]
	  ,[PERSONS].[NATIONALITY]
	  ,[PERSONS].[ZIPCODE]
	  ,[PERSONS].[STREETHOUSENO]
	  ,[PERSONS].[GRADE]
	  ,[PERSONS].[SEX]
      ,[PERSONS].[ACTIVITY]
",
                                 "[VISITORS] inner join [PERSONS] on [PERSONS].[PERSID]=[VISITORS].[PERSID]" +
                                 "\r\nleft join [COMPANIES] on [PERSONS].[COMPANYID]=[COMPANIES].[COMPANYID]\r\n", $"[PERSONS].[DATEDELETED] is null " +
                                 $"{filter}", "[PERSONS].[LASTNAME] ");
                            // Any return code other than eOK skips mapping and falls through to
                            // the logged failure result below.
                            if (result == API_RETURN_CODES_CS.eOK)
                            {
                                var visitors = new List<AceVisitor>();
                                while (q.FetchNextRow())
                                {
                                    // Values are looked up by column name, so the aliased company
                                    // column is read as COMPANYNAME rather than NAME.
                                    var recValues = GetRowData(q);

                                    var visit = new AceVisitor()
                                    {
                                        ACEPersonID = recValues["PERSID"],
                                        ACEVisitorID = recValues["VISID"],
                                        LastName = recValues["LASTNAME"],
                                        FirstName = recValues["FIRSTNAME"],
                                        Patronymic = recValues["ADDITIONALLASTNAME"],
                                        CompanyName = recValues["COMPANYNAME"],
                                        PhoneMobile = recValues["PHONEPRIVATE"],
                                        Email = recValues["EMAIL"],
                                        CarLicenceNumber = recValues["NUMBERPLATE"],
                                        City = recValues["CITY"],
                                        Country = recValues["COUNTRY"],
                                        Location = recValues["LOCATION"],
                                        Nationality = recValues["NATIONALITY"],
                                        ZipCode = recValues["ZIPCODE"],
                                        StreetHouseNo = recValues["STREETHOUSENO"],
                                        Title = recValues["GRADE"],
                                        Notes = recValues["ACTIVITY"],
                                        VisitorUniqueID = "",
                                    };

                                    // DATEOFBIRTH is expected as day.month.year. For example,
                                    // "15.03.1985" splits into three parts and becomes 15 March
                                    // 1985. Any other shape leaves DateOfBirth unset.
                                    if (recValues["DATEOFBIRTH"] != null)
                                    {
                                        try
                                        {
                                            var dateArr = recValues["DATEOFBIRTH"].Split('.');
                                            if (dateArr.Length == 3)
                                            {
                                                // Years of 1 or less are treated as the engine's
                                                // empty date and left unset, so a value such as
                                                // "01.01.0001" produces no birth date.
                                                if (int.Parse(dateArr[2]) > 1)//ACE year not valid
                                                    visit.DateOfBirth = new DateTime(int.Parse(dateArr[2]), int.Parse(dateArr[1]), int.Parse(dateArr[0]));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A parse failure only loses the birth date. The
                                            // visitor is still added to the list.
                                            Logger.LogError(ex,$"[SDK] Get DATEOFBIRTH. " + ex.Message);
                                        }
                                    }

                                    // SEX "0" maps to GenderID 1, and any other value, such as
                                    // "1", maps to 2. A null value or "-1" leaves GenderID unset.
                                    if (recValues["SEX"] != null && recValues["SEX"] != (-1).ToString())
                                        visit.GenderID = recValues["SEX"] == 0.ToString() ? (int?)1 : 2;


                                    visitors.Add(visit);
                                }
                                // Refines the rows the SQL filter returned, case-insensitively.
                                // Name order, company, phone and e-mail matches are checked, plus
                                // an exact visitor ID match.
                                if (!string.IsNullOrEmpty(search))
                                {
                                    // Lower-casing once lets each Contains comparison use
                                    // lower-cased field values on both sides.
                                    search = search.ToLower();
                                    var separator = " ";
                                    visitors = visitors.Where(m =>
                                        (m.FirstName + separator + m.LastName + separator + m.Patronymic).ToLower()
                                        .Contains(search) ||
                                        (m.LastName + separator + m.FirstName + separator + m.Patronymic).ToLower()
                                        .Contains(search) ||
                                        (m.CompanyName?.ToLower().Contains(search) ?? false) ||
                                        (m.PhoneMobile?.ToLower().Contains(search) ?? false) ||
                                        (m.Email?.ToLower().Contains(search) ?? false) ||
                                        (m.ACEVisitorID?.ToLower() == search)).ToList();
                                }

                                // An empty list is still a success result when the query itself
                                // returned eOK.
                                return ResultModel<List<AceVisitor>>.SuccessModelResult(visitors, ErrorCode.NoError);
                            }

                            var errorMsg = $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]";
                            Logger?.LogError(errorMsg);
                            return ResultModel<List<AceVisitor>>.FailureModelResult(ErrorCode.GeneralException, errorMsg);
                        }
                    }
                );
            }
            catch (Exception ex)
            {
                // The Logger call here has no null check, unlike the Logger?. calls inside the
                // callback.
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<List<AceVisitor>>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        /// <summary>
        /// Get visitor
        /// </summary>
        /// <param name="aceVisitorID"></param>
        /// <returns></returns>
        public async Task<List<AceVisitor>> GetVisitorsAsync(List<string> aceVisitorID)
        {
            // Lookups run one after another. IDs that fail or are not found are dropped silently,
            // and the remaining visitors keep the input order.
            var result = new List<AceVisitor>();
            foreach (var visitorID in aceVisitorID)
            {
                // Each ID costs a separate engine round trip through GetVisitorAsync.
                var visitorResult = await GetVisitorAsync(visitorID);
                if (visitorResult.ResultCode == ResultCode.Success)
                {
                    result.Add(visitorResult.Model);
                }
            }
            return result;
        }

        /// <summary>
        /// Get visitor
        /// </summary>
        /// <param name="aceVisitorID"></param>
        /// <returns></returns>
        public Task<ResultModel<AceVisitor>> GetVisitorAsync(string aceVisitorID)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    // Uses the same columns and joins as the search query, but selects by exact
                    // VISID with TOP 1 and without the DATEDELETED condition, so deleted persons
                    // can still be returned.
                    var query =
                        $@"SELECT TOP 1
 [VISITORS].[PERSID]      
      ,[VISITORS].[VISID]  
      ,[PERSONS].[LASTNAME]  
      ,[PERSONS].[FIRSTNAME]
      ,[PERSONS].[ADDITIONALLASTNAME]
,[PERSONS].[DATEOFBIRTH]  
,[COMPANIES].[NAME] COMPANYNAME
,[PERSONS].[PHONEPRIVATE]
  ,[PERSONS].[STATUS]
	  ,[PERSONS].[DATEDELETED]
	  ,[PERSONS].[EMAIL]
	  ,[PERSONS].[NUMBERPLATE]
	  ,[PERSONS].[CITY]
	  ,[PERSONS].[COUNTRY]
	  ,[VISITORS].[LOCATION]
	  ,[PERSONS].[NATIONALITY]
	  ,[PERSONS].[ZIPCODE]
	  ,[PERSONS].[STREETHOUSENO]
	  ,[PERSONS].[GRADE]
	  ,[PERSONS].[SEX]
      ,[PERSONS].[ACTIVITY]
  FROM [VISITORS] inner join [PERSONS] on [PERSONS].[PERSID]=[VISITORS].[PERSID]
  left join [COMPANIES] on [PERSONS].[COMPANYID]=[COMPANIES].[COMPANYID]
where [VISITORS].[VISID]=N'{aceVisitorID.Replace("'", "%").Replace("\"", "%")}'";
                    using (var q = ObjectBuilder.GetACEQuery(ae))
                    {
                        // Execute runs the full statement text here, whereas the search builds its
                        // statement through Select.
                        var result = q.Execute(query);
                        if (result == API_RETURN_CODES_CS.eOK)
                        {
                            // Only the first row is read. Having no row at all is reported as "not
                            // found" at information level, not as an error.
                            if (q.FetchNextRow())
                            {
                                var recValues = GetRowData(q);

                                // Mapping matches GetVisitorsAsync field for field, so a change to
                                // either mapping should be made in both places.
                                var visit = new AceVisitor()
                                {
                                    ACEPersonID = recValues["PERSID"],
                                    ACEVisitorID = recValues["VISID"],
                                    LastName = recValues["LASTNAME"],
                                    FirstName = recValues["FIRSTNAME"],
                                    Patronymic = recValues["ADDITIONALLASTNAME"],
                                    CompanyName = recValues["COMPANYNAME"],
                                    PhoneMobile = recValues["PHONEPRIVATE"],
                                    Email = recValues["EMAIL"],
                                    CarLicenceNumber = recValues["NUMBERPLATE"],
                                    City = recValues["CITY"],
                                    Country = recValues["COUNTRY"],
                                    Location = recValues["LOCATION"],
                                    Nationality = recValues["NATIONALITY"],
                                    ZipCode = recValues["ZIPCODE"],
                                    StreetHouseNo = recValues["STREETHOUSENO"],
                                    Title = recValues["GRADE"],
                                    Notes = recValues["ACTIVITY"],
                                    VisitorUniqueID = "",
                                };

                                // Same day.month.year parsing as the search: for example,
                                // "07.11.1990" becomes 7 November 1990, and a year of 1 or less is
                                // skipped.
                                if (recValues["DATEOFBIRTH"] != null)
                                {
                                    try
                                    {
                                        var dateArr = recValues["DATEOFBIRTH"].Split('.');
                                        if (dateArr.Length == 3)
                                        {
                                            if (int.Parse(dateArr[2]) > 1)//ACE year not valid
                                                visit.DateOfBirth = new DateTime(int.Parse(dateArr[2]), int.Parse(dateArr[1]), int.Parse(dateArr[0]));
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger?.LogError(ex, $"[SDK] Get DATEOFBIRTH. " + ex.Message);
                                    }
                                }

                                // "0" maps to 1, any other value except "-1" maps to 2, and null
                                // or "-1" leaves GenderID empty.
                                if (recValues["SEX"] != null && recValues["SEX"] != (-1).ToString())
                                    visit.GenderID = recValues["SEX"] == 0.ToString() ? (int?)1 : 2;

                                return ResultModel<AceVisitor>.SuccessModelResult(visit, ErrorCode.NoError);
                            }

                            var errorMsg = $"[ACE SDK] Person {aceVisitorID} not found";
                            Logger?.LogInformation(errorMsg);
                            return ResultModel<AceVisitor>.FailureModelResult(ErrorCode.GeneralException, errorMsg);
                        }

                        // Reached only when Execute itself returned something other than eOK.
                        var error = $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]";
                        Logger?.LogError(error);
                        return ResultModel<AceVisitor>.FailureModelResult(ErrorCode.GeneralException, error);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<AceVisitor>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        #region Privat
        /// <summary>
        /// License count verification
        /// </summary>
        /// <returns></returns>
        public ResultModel LicenseVerification()
        {
            try
            {
                // Starts false so that a cache hit returns the cached model without touching the
                // unavailability flag.
                var copyAmsNotAvailable = false;
                // Double-checked locking: the first read avoids the lock on a cache hit, and the
                // second read inside the lock stops callers that waited from repeating the engine
                // call.
                if (!Cache.TryGetValue(LicenseVerificationKey, out ResultModel resultModel))
                {
                    lock (cachedLockLicense)
                    {
                        if (!Cache.TryGetValue(LicenseVerificationKey, out resultModel))
                        {
                            copyAmsNotAvailable = true;
                            // While the three-second "server not available" flag is set, the
                            // method returns null without contacting the engine, so callers must
                            // handle a null result.
                            if (Cache.TryGetValue(ServerIsNotAvailablenKey, out bool amsNotAvailable) && amsNotAvailable)
                            {
                                return null;
                            }

                            // The flag is cleared only inside the callback. If ExecuteAsync never
                            // invokes the callback, the flag stays true and the server is treated
                            // as unavailable.
                            copyAmsNotAvailable = true;
                            // Blocks on the asynchronous call while holding the lock, so
                            // concurrent callers wait for this one result.
                            resultModel = AceApi.ExecuteAsync(false, (ae) =>
                                {
                                    copyAmsNotAvailable = false;
                                    if (ae.IsLicenseActive(LicenseKeyName))
                                    {
                                        Logger.LogInformation($"[Custom][ACE SDK] IsVisitorManagementLicenseKey Success result");
                                        return ResultModel.SuccessResult(ErrorCode.NoError);
                                    }

                                    Logger.LogWarning($"[Custom][ACE SDK] IsVisitorManagementLicenseKey Failure result");
                                    return ResultModel.FailureResult();
                                })
                                .GetAwaiter().GetResult();
                            // Remembers the unavailable state for three seconds, throttling
                            // repeated engine attempts, and returns null.
                            if (copyAmsNotAvailable)
                            {
                                var cacheEntryOptions = new MemoryCacheEntryOptions().SetAbsoluteExpiration(TimeSpan.FromSeconds(3));
                                Cache.Set(ServerIsNotAvailablenKey, copyAmsNotAvailable, cacheEntryOptions);
                                return null;
                            }

                            // Only successes are cached. A failed license check is retried on the
                            // next call.
                            if (resultModel.ResultCode == ResultCode.Success)
                            {
                                // For example, a cached success that is read every few minutes
                                // stays cached until 35 minutes after it was set, while one left
                                // unread for 15 minutes expires sooner.
                                var cacheEntryOptions = new MemoryCacheEntryOptions()
                                    // Keep in cache for this time, reset time if accessed.
                                    .SetSlidingExpiration(TimeSpan.FromMinutes(15))
                                    // Remove from cache after this time, regardless of sliding expiration
                                    .SetAbsoluteExpiration(TimeSpan.FromMinutes(35));

                                // Save license in cache.
                                Cache.Set(LicenseVerificationKey, resultModel, cacheEntryOptions);
                            }
                        }
                    }
                }

                // Returns either the cached model or the model fetched just now.
                return resultModel;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        public ResultModel<string> GetLicenseMobileCards()
        {
            try
            {
                // Runs synchronously by blocking on the task. Exceptions raised by GetResult are
                // caught below.
                var result = AceApi.ExecuteAsync(false, (ae) =>
                {
                    Logger.LogInformation($"[Custom][ACE SDK] Get mobile license value");
                    var maxValue = ae.GetMaxLicenseValue(LicenseKeyMobileCard);
                    var currentValue = ae.GetCurrentLicenseValue(LicenseKeyMobileCard);

                    // Formats usage as "current / max". For example, 3 cards used of 50 allowed
                    // gives "3 / 50".
                    return ResultModel<string>.SuccessModelResult($"{currentValue} / {maxValue}", ErrorCode.NoError);
                }).GetAwaiter();
                return result.GetResult();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<string>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Delete visitor async
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="acePersonID"></param>
        /// <returns></returns>
        public Task<ResultModel> DeleteVisitorAsync(Models.Visits.VisitorDelete visitor, string acePersonID)
        {
            try
            {
                // In preview mode the method reports success without reading or deleting anything
                // in the engine.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel.SuccessResult(ErrorCode.NoError));
                }

                Logger.LogInformation($"[Custom][ACE SDK] Delete visitor. aceVisitorID: {visitor.AceVisitorId}. ACEUserID: {acePersonID}");
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    var objVis = ObjectBuilder.GetACEVisitors(ae);
                    // Loads the visitor into objVis. The following RemoveAllCards and Delete calls
                    // act on this loaded record.
                    var result = objVis.Get(visitor.AceVisitorId);
                    switch (result)
                    {
                        // A visitor that is already gone counts as successfully deleted, so
                        // repeating the delete is harmless.
                        case API_RETURN_CODES_CS.eRecordNotFound:
                            {
                                return ResultModel.SuccessResult(ErrorCode.NoError);
                            }
                        case API_RETURN_CODES_CS.eOK:
                            {
                                // The visitor's cards are detached before the visitor record is
                                // deleted.
                                objVis.RemoveAllCards();
                                objVis.Delete();

                                //Remove Cards
                                foreach (var mob in visitor.MobileCardAceIds)
                                {
                                    // A new card object is built for each ID. Cards that cannot be
                                    // loaded are skipped without failing the delete.
                                    var objCards = ObjectBuilder.GetACECards(ae);
                                    var resultCards = objCards.Get(mob);
                                    if (resultCards == API_RETURN_CODES_CS.eOK)
                                    {
                                        objCards.Delete();
                                    }
                                }

                                return ResultModel.SuccessResult(ErrorCode.NoError);
                            }
                        default:
                            {
                                // Any other return code from Get is logged and returned as a
                                // failure, and nothing is deleted.
                                var errorMsg = $"[ACE SDK] Fetch data [ACEVisitors] got the result [{result}]";
                                Logger?.LogError(errorMsg);
                                return ResultModel.FailureResult(ErrorCode.GeneralException, errorMsg);
                            }
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        /// <summary>
        /// Invoke license mobile verification method  
        /// </summary>
        /// <param name="ae"></param>
        /// <returns></returns>
        private ResultModel LicenseMobileCanCreateNewVerification(IAccessEngine ae)
        {
            // An inactive mobile license fails first, before the card counts are read.
            if (!ae.IsLicenseActive(LicenseMobileKeyName))
            {
                Logger.LogInformation($"License not active: {LicenseMobileKeyName}", LicenseMobileKeyName);
                return ResultModel.FailureResult(ErrorCode.ErrorLicenseMobile);
            }

            var maxValue = ae.GetMaxLicenseValue(LicenseKeyMobileCard);
            var currentValue = ae.GetCurrentLicenseValue(LicenseKeyMobileCard);

            // Fails once usage reaches the limit. For example, with max 50, a current value of 50
            // fails with "50" as the message, while 49 succeeds.
            if (maxValue <= currentValue)
            {
                Logger.LogInformation($"Mobile access limit exceeded. Maximum allowed number of cards: {maxValue}", maxValue);
                return ResultModel.FailureResult(ErrorCode.ErrorLicenseMaxLicense, maxValue.ToString());
            }

            return ResultModel.SuccessResult(ErrorCode.NoError);
        }

        #endregion

        #region Company
        /// <summary>
        /// Get or create a company with companyName
        /// </summary>
        /// <param name="companyName"></param>
        /// <param name="companyID"></param>
        /// <param name="acePersonID"></param>
        /// <returns></returns>
        public Task<ResultModel<Company>> SaveCompanyAsync(string companyName, string companyID, string acePersonID)
        {
            // A null, empty or whitespace-only name fails at once, without logging or calling the
            // engine.
            if (string.IsNullOrEmpty(companyName?.Trim()))
            {
                return Task.FromResult(ResultModel<Company>.FailureModelResult());
            }

            try
            {
                // Preview mode returns a Company built locally, without calling the engine.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<Company>.SuccessModelResult(new Company { Name = companyName, CompanyID = "companyID" }, ErrorCode.NoError));
                }

                Logger.LogInformation($"[Custom][ACE SDK] Save Company. companyID: {companyID}.  companyName: {companyName}. ACEUserID: {acePersonID}");
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    // Fetching or creating the company is delegated to SaveCompany, which runs
                    // with the engine handle inside the callback.
                    return SaveCompany(ae, companyName, companyID, acePersonID);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<Company>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        /// <summary>
        /// Get Companies
        /// </summary>
        /// <returns></returns>
        public Task<ResultModel<IList<Company>>> GetCompaniesAsync()
        {
            Logger.LogInformation($"Get Companies");
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    var list = new List<Company>();
                    using (var q = ObjectBuilder.GetACEQuery(ae))
                    {
                        // Selects all companies that are not deleted, with no ordering argument,
                        // so list order follows whatever the engine returns.
                        var result = q.Select(@"[COMPANIES].[COMPANYID]
                        ,[COMPANIES].[COMPANYNO]
                        ,[COMPANIES].[NAME]
                        ,[COMPANIES].[DATEDELETED]",
                            "[COMPANIES]",
                            $"[COMPANIES].[DATEDELETED] is null");
                        if (result == API_RETURN_CODES_CS.eOK)
                        {
                            while (q.FetchNextRow())
                            {
                                var recValues = GetRowData(q);
                                // COMPANYNO is carried through as CompanyNO.
                                var mdl = new Company
                                {
                                    CompanyID = recValues["COMPANYID"],
                                    Name = recValues["NAME"],
                                    CompanyNO = recValues["COMPANYNO"],
                                };
                                list.Add(mdl);
                            }
                            return ResultModel<IList<Company>>.SuccessModelResult(list, ErrorCode.NoError);
                        }

                        Logger?.LogError($"[ACE SDK] Fetch data [COMPANIES] got the result [{result}]");
                        // The failure result carries no error code or message. The return code is
                        // only written to the log.
                        return ResultModel<IList<Company>>.FailureModelResult();
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<IList<Company>>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        #endregion
    }
}
