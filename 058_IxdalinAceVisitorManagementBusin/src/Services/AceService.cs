/*
 * Reads users, visitor classes and persons from an access engine through one AceApi instance and
 * returns them as result models. The constructor builds that AceApi and gives it a delegate that
 * reads a byte value from the VMContext Settings table in a fresh DI scope on each call. Each
 * public async method hands a lambda or method to AceApi.ExecuteAsync, which supplies an
 * IAccessEngine. The lambda opens a query from ObjectBuilder, runs Select, and walks the rows with
 * FetchNextRow and GetRowData. A result code other than eOK is logged and returned as a
 * GeneralException failure.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class AceService : IAceService, IDisposable
    {
        protected readonly ILogger<AceService> Logger;
        private readonly IServiceScopeFactory ScopeFactory;
        /// <summary>
        /// Key of the Settings row whose Value the AceApi delegate reads.
        /// </summary>
        private readonly Guid settingACEID = new Guid("4767DAB4-CE40-431D-AFE9-FD4AEE924A24");
        private readonly AceApi AceApi;
        private readonly IACEObjectBuilder ObjectBuilder;
        /// <summary>
        /// Set once from the injected memory cache; the setter is private, so callers can read it
        /// but not replace it.
        /// </summary>
        public IMemoryCache Cache { get; private set; }

        private string LicenseVerificationKey = "LicenseVerification";
        private string ServerIsNotAvailablenKey = "ServerIsNotAvailable";

        private const string MobileCardType = "6";

        private const string LicenseKeyName = "IsVisitorMgmt";
        private const string LicenseMobileKeyName = "IsMobileACS";
        private const string LicenseKeyMobileCard = "MaxMobileCards";

        /// <summary>
        /// ITEMID values of the user rights that GetUserInfoAsync collects; rights rows with any
        /// other ITEMID are filtered out by its query.
        /// </summary>
        public const string UserRightHost = "FF0000080000D003";
        public const string UserRightReceptionist = "FF0000080000D002";
        public const string UserRightAdmin = "FF0000080000D004";

        private bool disposedValue;


        /// <summary>
        /// Stores the injected services and builds AceApi, passing it the IdentityServer settings,
        /// the object builder and a settings reader.
        /// </summary>
        public AceService(ILogger<AceService> logger,
            IOptions<AceSDKConfig> aceSDKConfig,
            IServiceScopeFactory scopeFactory,
            IMemoryCache memoryCache,
            IOptions<SettingsConfig> settingsConfig,
            IACEObjectBuilder objectBuilder
            )
        {
            Logger = logger;
            ScopeFactory = scopeFactory;
            Cache = memoryCache;
            ObjectBuilder = objectBuilder;

            // The delegate opens its own scope and VMContext on every call, so no DbContext
            // outlives a single read. If ScopeFactory were null, the null-conditional call yields
            // a null scope, which using accepts, and the delegate returns null.
            AceApi = new AceApi(aceSDKConfig, logger, settingsConfig.Value.IdentityServer, ObjectBuilder, () =>
            {
                var content = default(byte[]);
                using (var scope = ScopeFactory?.CreateScope())
                {
                    if (scope != null)
                    {
                        // GetRequiredService throws if VMContext is not registered; the context is
                        // disposed before the scope ends.
                        using (var db = scope.ServiceProvider.GetRequiredService<VMContext>())
                        {
                            // The query is deferred until FirstOrDefault runs, which gives null
                            // when no row has that SettingID.
                            var setting = db.Settings.Where(s => s.SettingID == settingACEID).Select(b => b.Value);
                            content = setting.FirstOrDefault();
                        }
                    }
                }
                return content;
            });
        }

        /// <summary>
        /// Looks up a user by logon name and gathers the user rights that the user's profiles
        /// grant. The work runs inside AceApi.ExecuteAsync, which passes in the engine used for the
        /// query.
        /// </summary>
        public Task<ResultModel<AceUser>> GetUserInfoAsync(string logoName)
        {
            // The task is returned without await, so this catch covers only exceptions thrown
            // while ExecuteAsync starts. Faults inside the returned task reach the caller through
            // the task.
            try
            {
                return AceApi.ExecuteAsync(false, ae => {

                    // A null or empty logon name returns success with a null user, and no query is
                    // sent.
                    if (string.IsNullOrEmpty(logoName))
                    {
                        return ResultModel<AceUser>.SuccessModelResult(null, ErrorCode.NoError);
                    }
                    using (var cmd = ObjectBuilder.GetACEQuery(ae))
                    {
                        // Select takes the column list, the from clause and the where clause.
                        // Single quotes in the name are doubled so it stays inside the N''
                        // literal: O'Neil becomes N'O''Neil'. The left joins give one row per
                        // profile right, and the ITEMID filter keeps only the three rights above.
                        // A user who holds none of them therefore yields no rows.
                        var result = cmd.Select(@"[PERSONS].[PERSID] [PERSID]
            ,[USERS].[USERID] [USERID]
            ,[USERS].[LOGONNAME] [LOGONNAME]
        ,[PERSONS].[LASTNAME] [LASTNAME]
      ,[PERSONS].[FIRSTNAME] [FIRSTNAME]
      ,[PERSONS].[EMAIL] [EMAIL]

	  ,[USRID]
      ,[USERRIGHTS].[UPROFILEID] [UPROFILEID]
      ,[ITEMID]
      ,[RIGHTS]",
                            $@"[USERS] left join [PERSONS] on [USERS].[PERSID] = [PERSONS].[PERSID]
            left join [USERSTOPROFILES] on [USERS].[USERID] = [USERSTOPROFILES].[USERID]
            left join [USERRIGHTS] on [USERSTOPROFILES].[UPROFILEID] = [USERRIGHTS].[UPROFILEID]
          ", $@"[USERS].[LOGONNAME] = N'{logoName.Replace("'", "''")}' and ([ITEMID] in ('{UserRightHost}','{UserRightReceptionist}','{UserRightAdmin}'))");

                        if (result == API_RETURN_CODES_CS.eOK)
                        {
                            // When no row comes back, this empty AceUser, with UserID unset, is
                            // returned as success rather than null.
                            var user = new AceUser();
                            while (cmd.FetchNextRow())
                            {
                                var data = GetRowData(cmd);
                                // The first row fills the user fields, and every row, the first
                                // one included, adds one right. LastName falls back to the logon
                                // name when LASTNAME is null.
                                if (string.IsNullOrEmpty(user.UserID))
                                {
                                    user = new AceUser()
                                    {
                                        LastName = data["LASTNAME"] ?? data["LOGONNAME"],
                                        FirstName = data["FIRSTNAME"],
                                        Email = data["EMAIL"],
                                        UserID = data["USERID"],
                                        PersonID = data["PERSID"],
                                        LogoName = data["LOGONNAME"],
                                        UserRights = new List<UserRight>()
                                    };
                                }
                                user.UserRights.Add(new UserRight()
                                {
                                    UprofileID = data["UPROFILEID"].ToString(),
                                    ItemID = data["ITEMID"].ToString(),
                                    Rights = data["RIGHTS"]?.ToString()
                                });
                            }
                            return ResultModel<AceUser>.SuccessModelResult(user, ErrorCode.NoError);
                        }
                        // The engine's return code goes into both the log and the failure message.
                        var message = $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]";
                        Logger?.LogError(message);
                        return ResultModel<AceUser>.FailureModelResult(ErrorCode.GeneralException, message);
                    }
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<AceUser>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        /// <summary>
        /// A synchronous lookup on an engine the caller already holds. It reads the same user
        /// columns as GetUserInfoAsync without EMAIL and without the rights joins, so UserRights
        /// stays an empty list.
        /// </summary>
        private ResultModel<AceUser> GetUser(string logoName, IAccessEngine ae)
        {
            try
            {
                if (string.IsNullOrEmpty(logoName))
                {
                    return ResultModel<AceUser>.SuccessModelResult(null, ErrorCode.NoError);
                }
                using (var cmd = ObjectBuilder.GetACEQuery(ae))
                {
                    // The name is quoted the same way as in GetUserInfoAsync, by doubling single
                    // quotes.
                    var result = cmd.Select(@"[PERSONS].[PERSID] [PERSID]
            ,[USERS].[USERID] [USERID]
            ,[USERS].[LOGONNAME] [LOGONNAME]
        ,[PERSONS].[LASTNAME] [LASTNAME]
      ,[PERSONS].[FIRSTNAME] [FIRSTNAME]",
                        @"[USERS] left join [PERSONS] on [USERS].[PERSID] = [PERSONS].[PERSID]
          ", "[USERS].[LOGONNAME] = N'" + logoName.Replace("'", "''") + "'");

                    if (result == API_RETURN_CODES_CS.eOK)
                    {
                        var user = new AceUser();
                        while (cmd.FetchNextRow())
                        {
                            var data = GetRowData(cmd);
                            // If several rows match the logon name, only the first fills the user;
                            // later rows are read and ignored.
                            if (string.IsNullOrEmpty(user.UserID))
                            {
                                user = new AceUser()
                                {
                                    LastName = data["LASTNAME"] ?? data["LOGONNAME"],
                                    FirstName = data["FIRSTNAME"],
                                    UserID = data["USERID"],
                                    PersonID = data["PERSID"],
                                    LogoName = data["LOGONNAME"],
                                    UserRights = new List<UserRight>()
                                };
                            }
                        }
                        return ResultModel<AceUser>.SuccessModelResult(user, ErrorCode.NoError);
                    }
                    var message = $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]";
                    Logger?.LogError(message);
                    return ResultModel<AceUser>.FailureModelResult(ErrorCode.GeneralException, message);
                }
            }
            catch (Exception ex)
            {
                // Unlike the async methods, this catch also covers query and row-reading errors,
                // because all the work runs inside the try.
                Logger.LogError(ex, ex.Message);
                return ResultModel<AceUser>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Runs GetVisitorClasses on an engine supplied by AceApi.ExecuteAsync.
        /// </summary>
        public Task<ResultModel<IList<VisitorClass>>> GetVisitorClassesAsync()
        {
            try
            {
                return AceApi.ExecuteAsync(false, GetVisitorClasses);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<IList<VisitorClass>>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }

        /// <summary>
        /// Lists the visitor person classes in ORDERNO order.
        /// </summary>
        private ResultModel<IList<VisitorClass>> GetVisitorClasses(IAccessEngine ae)
        {
            using (var cmd = ObjectBuilder.GetACEQuery(ae))
            {
                // Keeps only classes of type V that are not disabled (ISDISABLED null or 0) and
                // not deleted (DATEDELETED null).
                var result = cmd.Select(@"[PERSCLASSID]
        ,[PERSCLASSTYPE]
      ,[DISPLAYTEXT]
      ,[DISPLAYTEXTCUSTOMER]
      ,[ISCUSTOMERCLASS]
      ,[ISDISABLED]
      ,[DATEDELETED]
      ", "[PERSCLASSES]", "[PERSCLASSTYPE]=N'V' and ([ISDISABLED]is null or [ISDISABLED]=0) and [DATEDELETED] is null", "ORDERNO");

                if (result == API_RETURN_CODES_CS.eOK)
                {
                    var visitorClasses = new List<VisitorClass>();
                    while (cmd.FetchNextRow())
                    {
                        var data = GetRowData(cmd);

                        // IsCustomerClass is true only when the column text is exactly "1"; any
                        // other value or null gives false.
                        var visitorClass = new VisitorClass()
                        {
                            PersClassID = data["PERSCLASSID"],
                            PersClassType = data["PERSCLASSTYPE"],
                            DisplayText = data["DISPLAYTEXT"],
                            IsCustomerClass = data["ISCUSTOMERCLASS"] == "1",
                        };
                        // A non-empty customer display text replaces the default one. For example,
                        // DISPLAYTEXT "Visitor" with DISPLAYTEXTCUSTOMER "Guest" shows as "Guest".
                        if (!string.IsNullOrEmpty(data["DISPLAYTEXTCUSTOMER"]))
                        {
                            visitorClass.DisplayText = data["DISPLAYTEXTCUSTOMER"];
                        }

                        visitorClasses.Add(visitorClass);
                    }
                    return ResultModel<IList<VisitorClass>>.SuccessModelResult(visitorClasses, ErrorCode.NoError);
                }
                var message = $"[ACE SDK] Fetch data [PERSCLASSES] got the result [{result}]";
                Logger?.LogError(message);
                return ResultModel<IList<VisitorClass>>.FailureModelResult(ErrorCode.GeneralException, message);
            }
        }

        /// <summary>
        /// Searches non-visitor persons who hold a card, matching on name and optionally on one ACE
        /// person ID.
        /// </summary>
        public Task<ResultModel<IList<Person>>> GetPersonsAsync(string search, string acePersonID = "")
        {
            try
            {
                return AceApi.ExecuteAsync(false, ae =>
                {
                    using (var cmd = ObjectBuilder.GetACEQuery(ae))
                    {
                        var filter = "";
                        // Reassigns the captured parameter, so null becomes "" and surrounding
                        // spaces are removed before the empty check.
                        search = (search ?? "").Trim();
                        if (!string.IsNullOrEmpty(search))
                        {
                            // Matches the text inside either "LASTNAME FIRSTNAME" or "FIRSTNAME
                            // LASTNAME", with null names treated as empty. "Anna Smith" therefore
                            // finds Smith, Anna in either order. Quotes turn into % wildcards, so
                            // "O'Neil" becomes like N'%O%Neil%'.
                            filter += $" and ((ISNULL([LASTNAME],'') + ' ' +ISNULL([FIRSTNAME],'') like N'%{search.Replace("'", "%").Replace("\"", "%")}%') or (ISNULL([FIRSTNAME],'') + ' ' +ISNULL([LASTNAME],'') like N'%{search.Replace("'", "%").Replace("\"", "%")}%'))";
                        }
                        
                        if (!string.IsNullOrEmpty(acePersonID))
                        {
                            // Adds an equality test on PERSID, combined with the name filter by
                            // and when both are given.
                            filter = filter + " and ([PERSONS].[PERSID] = '" + acePersonID.Replace("'", "%").Replace("\"", "%") + "') ";
                        }
                        // The inner join keeps only persons with at least one non-deleted card.
                        // distinct folds a person with several cards into one row, and TOP 50 caps
                        // the list, sorted by LASTNAME. Persons of class V or W and deleted
                        // persons are excluded.
                        var result = cmd.Select(@"distinct TOP 50 [PERSONS].[PERSID]
        ,[PERSONS].[LASTNAME]
        ,[PERSONS].[FIRSTNAME]
        ,[PERSONS].[EMAIL]",
                            @"[PERSONS] inner join [CARDS] on [PERSONS].[PERSID]=[CARDS].[PERSID]",
                            $@"[PERSONS].[PERSCLASS] <> N'V' and [PERSONS].[PERSCLASS] <> N'W' and [PERSONS].[DATEDELETED] is null and [CARDS].[DATEDELETED] is null " + filter,
                            "LASTNAME");

                        if (result == API_RETURN_CODES_CS.eOK)
                        {
                            var persons = new List<Person>();
                            while (cmd.FetchNextRow())
                            {
                                var data = GetRowData(cmd);

                                // Each row maps straight onto a Person, with PERSID as
                                // ACEPersonID.
                                var person = new Person()
                                {
                                    ACEPersonID = data["PERSID"],
                                    LastName = data["LASTNAME"],
                                    FirstName = data["FIRSTNAME"],
                                    Email = data["EMAIL"],
                                };
                                persons.Add(person);
                            }
                            return ResultModel<IList<Person>>.SuccessModelResult(persons, ErrorCode.NoError);
                        }
                        var message = $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]";
                        Logger?.LogError(message);
                        return ResultModel<IList<Person>>.FailureModelResult(ErrorCode.GeneralException, message);
                    }
                });
            }
            catch (Exception ex)
            {
                // As in GetUserInfoAsync, only exceptions thrown before the task is returned end
                // up here.
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<IList<Person>>.FailureModelResult(ErrorCode.GeneralException, ex.Message));
            }
        }
    }
}
