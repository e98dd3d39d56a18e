/*
 * Resolves a company for an ACE SDK person and returns its ID wrapped in a success result. With no
 * company ID, it looks up an undeleted company by exact name and reuses the first match, or else
 * adds a new one. With an ID, it reads up to two undeleted persons linked to that company to
 * decide between renaming the existing company in place and adding a new one. Query and company
 * objects come from ObjectBuilder for the given engine, and each query object is disposed after
 * its rows are read.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class AceService : IAceService, IDisposable
    {
        #region Company
        private ResultModel<Models.AceSDK.Company> SaveCompany(IAccessEngine ae, string companyName,
           string companyID, string acePersonID)
        {
            Logger.LogInformation($"[Custom][ACE SDK] Save Company. companyID: {companyID}.  companyName: {companyName}. ACEUserID: {acePersonID}");


            // Either branch sets this when no existing company can be reused or renamed, and only
            // then is a new record added below.
            bool create = false;
            // The returned model carries only the requested name and, later, the resolved ID.
            // CompanyNO is never set on it.
            var item = new Models.AceSDK.Company { Name = companyName };
            if (string.IsNullOrEmpty(companyID))
            {
                // new by name
                var results = new List<Models.AceSDK.Company>();
                using (var objSearch = this.ObjectBuilder.GetACEQuery(ae))
                {
                    // Single quotes in the name are doubled so it stays inside the N'...' literal,
                    // and a null name leaves the literal empty.
                    var fetchResult = objSearch.Select(@"[COMPANYID]
        ,[COMPANYNO]
      ,[NAME]
      ,[DATEDELETED]
      ", "[COMPANIES]", "[DATEDELETED] is null and [NAME]=N'" + companyName?.Replace("'", "''") + "'");
                    // If the select fails, the error is logged and results stay empty, so control
                    // falls through to creating a company.
                    if (fetchResult == API_RETURN_CODES_CS.eOK)
                    {
                        while (objSearch.FetchNextRow())
                        {
                            var row = this.GetRowData(objSearch);
                            var c = new Models.AceSDK.Company
                            {
                                CompanyID = row["COMPANYID"],
                                CompanyNO = row["COMPANYNO"],
                                Name = row["NAME"]
                            };
                            results.Add(c);
                        }

                    }
                    else
                        Logger?.LogError($"[ACE SDK] Fetch data [COMPANIES] got the result [{fetchResult}]");
                }

                if (results.Any())
                {
                    // When several companies share the name, the ID comes from whichever row the
                    // engine returned first.
                    item.CompanyID = results.FirstOrDefault().CompanyID;
                    return Common.Models.ResultModel<Models.AceSDK.Company>.SuccessModelResult(item, Common.Enums.ErrorCode.NoError);
                }
                create = true;
            }
            else
            {
                // update
                var results = new List<Models.AceSDK.Company>();
                using (var objSearch = this.ObjectBuilder.GetACEQuery(ae))
                {
                    // TOP 2 is enough, because the check below only needs to tell one linked
                    // person apart from more than one.
                    var fetchResult = objSearch.Select(@"TOP 2 [COMPANIES].[COMPANYID]
                            ,[PERSONS].[PERSID]
                        ,[COMPANIES].[NAME]
                          ,[COMPANIES].[DATEDELETED]
                          ", "[PERSONS] inner join [COMPANIES] on [COMPANIES].[COMPANYID]=[PERSONS].COMPANYID", "[PERSONS].[DATEDELETED] is null and [PERSONS].[COMPANYID]=N'" + companyID.Replace("'", "''") + "'");
                    if (fetchResult == API_RETURN_CODES_CS.eOK)
                    {
                        while (objSearch.FetchNextRow())
                        {
                            var row = this.GetRowData(objSearch);
                            var c = new Models.AceSDK.Company
                            {
                                CompanyID = row["COMPANYID"],
                                Name = row["NAME"]
                            };
                            results.Add(c);
                        }

                    }
                    else
                        Logger?.LogError($"[ACE SDK] Fetch data [PERSONS] got the result [{fetchResult}]");
                }

                // Example: a company named A with two undeleted persons, renamed to B, returns two
                // rows named A, so a new company B is added instead of renaming A for both
                // persons. With one person, or none, A is renamed in place.
                if (results.Count == 1 || results.Count == 0 || results.Any(c => c.Name == companyName))
                {
                    // update company name
                    var ac = this.ObjectBuilder.GetACECompanies(ae);
                    // The record is loaded by ID first so that Update applies to that company.
                    ac.Get(companyID);
                    ac.NAME = companyName;
                    ac.Update();
                    item.CompanyID = companyID;
                    return Common.Models.ResultModel<Models.AceSDK.Company>.SuccessModelResult(item, Common.Enums.ErrorCode.NoError);
                }
                create = true;
            }

            if (create)
            {
                // Add new company
                var ac = this.ObjectBuilder.GetACECompanies(ae);
                ac.NAME = companyName;
                // For new records, the name also serves as the company number.
                ac.COMPANYNO = companyName;
                ac.Add();

                // The new ID is read back from the engine object after Add, since the caller
                // supplied only a name.
                item.CompanyID = ac.GetCompanyId();
                return Common.Models.ResultModel<Models.AceSDK.Company>.SuccessModelResult(item, Common.Enums.ErrorCode.NoError);
            }

            return Common.Models.ResultModel<Models.AceSDK.Company>.FailureModelResult();
        }
        #endregion
    }
}
