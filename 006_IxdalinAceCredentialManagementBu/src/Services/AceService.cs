/*
 * Serves person, card, company, authorization, licence and lockout operations against the
 * access-control engine reached through AceApi, and turns the engine's query rows and record
 * objects into ResultModel values. Each data method hands a callback to AceApi.ExecuteAsync.
 * Inside it, the callback either runs an SQL-style IAceQuery built through ObjectBuilder or loads
 * an IAcePersons, IAceCards or IAceCompanies record, then maps the API_RETURN_CODES_CS result to a
 * success or failure model. Write methods first ask IsActivePreviewMode and, when the request's
 * claim turns preview on, return canned results without touching the engine. Private helpers build
 * row dictionaries, escape quotes and read cards and authorizations, and GetCards is shared by the
 * free-card check, deassignment and mobile-card creation. The licence result is memoised in the
 * injected IMemoryCache under a static lock, and the instance owns AceApi and releases it in
 * Dispose.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons;
using Ixdalin.Ace.CredentialManagement.Common.Enums;
using Ixdalin.Ace.CredentialManagement.Common.Models;
using Ixdalin.Ace.CredentialManagement.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services
{
    /// <summary>
    /// Implements IDisposable because it creates and owns the AceApi wrapper; the injected cache,
    /// logger and factories belong to the container.
    /// </summary>
    public class AceService : IAceService, IDisposable
    {
        protected readonly ILogger<AceService> Logger;
        /// <summary>
        /// Used by the settings delegate handed to AceApi and by IsActivePreviewMode to open
        /// short-lived scopes. When it is null, the delegate returns null and preview mode reads as
        /// off.
        /// </summary>
        private readonly IServiceScopeFactory ScopeFactory;
        /// <summary>
        /// Built in the constructor and owned by this instance. Every engine call below runs
        /// through its ExecuteAsync, and Dispose releases it.
        /// </summary>
        private readonly Models.AceSDK.AceApi AceApi;
        /// <summary>
        /// Static, so the double-checked lookup in LicenseVerification is serialised across every
        /// AceService instance in the process, not only within this one.
        /// </summary>
        private static readonly object cachedLockLicense = new object();
        /// <summary>
        /// Key of the Settings row whose Value the constructor's delegate reads from CMContext and
        /// supplies to AceApi.
        /// </summary>
        private readonly Guid settingACEID = new("4767DAB4-CE40-431D-AFE9-FD4AEE924A24");
        /// <summary>
        /// Holds two entries written by LicenseVerification: the successful licence result and the
        /// short-lived flag saying the engine callback did not run.
        /// </summary>
        public IMemoryCache Cache { get; private set; }
        /// <summary>
        /// Factory for the engine's query, person, card and company objects. Each object it returns
        /// is bound to the IAccessEngine passed in, so it is only used inside the ExecuteAsync
        /// callback that received that engine.
        /// </summary>
        private readonly IAceObjectBuilder ObjectBuilder;

        /// <summary>
        /// Compared with the CARDUSAGETYPES VALUE column in GetCards. A match sets CardTypeID to 1,
        /// which CheckFreeCardAsync treats as a mobile card.
        /// </summary>
        private const string MobileCardType = "6";
        /// <summary>
        /// Licence name passed to IsLicenseActive by LicenseVerification.
        /// </summary>
        private const string LicenseKeyName = "IsCredentMgmt";

        /// <summary>
        /// Licence name checked by LicenseMobileCanCreateNewVerification before any mobile card is
        /// created.
        /// </summary>
        private const string LicenseMobileKeyName = "IsMobileACS";
        // COS:RIGHT
        public const string UserRightOperator = "FF0000080000D103";
        /// <summary>
        /// Together with UserRightOperator, these are the only ITEMID values GetUserInfoAsync keeps
        /// when it reads a user's rights.
        /// </summary>
        public const string UserRightAdmin = "FF0000080000D102";
        /// <summary>
        /// Cache key under which a successful licence result is kept.
        /// </summary>
        private string LicenseVerificationKey = "LicenseVerification";
        /// <summary>
        /// Cache key for the three-second flag that is set when the engine callback never ran.
        /// </summary>
        private string ServerIsNotAvailablenKey = "ServerIsNotAvailable";

        // card usage type:mobile access card
        private const string MobileAccessCardUsageTypeId = "FF00011A00000006";

        /// <summary>
        /// Stores the dependencies and builds the AceApi wrapper. It passes the SDK and
        /// identity-server settings, the object builder, and a delegate AceApi can call to read one
        /// configuration value from the application database.
        /// </summary>
        public AceService(ILogger<AceService> logger, IOptions<AceSDKConfig> aceSDKConfig, IServiceScopeFactory scopeFactory, IMemoryCache memoryCache, IOptions<SettingsConfig> settingsConfig, IAceObjectBuilder objectBuilder)
        {
            Logger = logger;
            ScopeFactory = scopeFactory;
            Cache = memoryCache;
            ObjectBuilder = objectBuilder;
            AceApi = new Models.AceSDK.AceApi(aceSDKConfig, logger, settingsConfig.Value.IdentityServer, ObjectBuilder, () =>
            {
                // Each call of the delegate creates a new scope and CMContext and disposes both on
                // return. With no ScopeFactory, the null-conditional leaves scope null and the
                // delegate returns null.
                using var scope = ScopeFactory?.CreateScope();
                if (scope != null)
                {
                    using var dbContext = scope.ServiceProvider.GetRequiredService<CMContext>();
                    // Yields the Value of the first Settings row with that ID, or null when there
                    // is none.
                    return dbContext.Settings.Where(s => s.SettingID == settingACEID)?.Select(b => b.Value)
                        .FirstOrDefault();
                }

                return null;
            });
        }

        /// <inheritdoc />
        public Task<ResultModel<AceUser>> GetUserInfoAsync(string logoName)
        {
            // This method is not async, so the catch only sees exceptions thrown while
            // ExecuteAsync is being called. Anything thrown later inside the returned task
            // surfaces to whoever awaits it. The same holds for every method here that returns the
            // task directly instead of awaiting it.
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    // A null or empty logon name is a success with a null model, not a failure, so
                    // callers must null-check the model.
                    if (string.IsNullOrEmpty(logoName))
                    {
                        return ResultModel<AceUser>.SuccessModelResult(null);
                    }

                    // Disposed when the callback returns, after every row has been read.
                    using var aceQuery = ObjectBuilder.GetACEQuery(ae);
                    // Joins users to persons, profiles and rights and keeps only rows whose ITEMID
                    // is the operator or admin right, so a user with neither right yields no rows.
                    // The logon name is quote-escaped and sent as a Unicode literal. Each column
                    // carries a name because GetRowData keys the row by column name.
                    API_RETURN_CODES_CS result = aceQuery.Select(@"[PERSONS].[PERSID] [PERSID]
            ,[USERS].[USERID] [USERID]
            ,[USERS].[LOGONNAME] [LOGONNAME]
        ,[PERSONS].[LASTNAME] [LASTNAME]
      ,[PERSONS].[FIRSTNAME] [FIRSTNAME]

	  ,[USRID]
      ,[USERRIGHTS].[UPROFILEID] [UPROFILEID]
      ,[ITEMID]
      ,[RIGHTS]", @"[USERS] left join [PERSONS] on [USERS].[PERSID] = [PERSONS].[PERSID]
            left join [USERSTOPROFILES] on [USERS].[USERID] = [USERSTOPROFILES].[USERID]
            left join [USERRIGHTS] on [USERSTOPROFILES].[UPROFILEID] = [USERRIGHTS].[UPROFILEID]
          ", $"[USERS].[LOGONNAME] = N'{EscapeSqlValue(logoName)}' and ([ITEMID] in ('{UserRightOperator}','{UserRightAdmin}'))");

                    // Any code other than eOK ends the call with a failure that carries the same
                    // text that was logged.
                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        string errorMessage = $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]";
                        Logger?.LogError(errorMessage);
                        return ResultModel<AceUser>.FailureModelResult(errorMessage);
                    }

                    // Starts empty. If no row matches, this empty user is returned as a success
                    // rather than a failure.
                    var user = new AceUser();
                    while (aceQuery.FetchNextRow())
                    {
                        IDictionary<string, string> rowData = GetRowData(aceQuery);

                        // Each row holds one user together with one right. The user fields are
                        // taken from the first row only, and later rows just add rights. Example:
                        // three matching rights give one AceUser with three UserRight entries.
                        if (string.IsNullOrEmpty(user.UserID))
                        {
                            // LASTNAME falls back to LOGONNAME when the person's last name is SQL
                            // null, which GetRowData stores as null.
                            user = new AceUser()
                            {
                                LastName = rowData["LASTNAME"] ?? rowData["LOGONNAME"],
                                FirstName = rowData["FIRSTNAME"],
                                UserID = rowData["USERID"],
                                PersonID = rowData["PERSID"],
                                LogoName = rowData["LOGONNAME"],
                                UserRights = new List<UserRight>()
                            };
                        }

                        // Every row adds a right, the first row included.
                        user.UserRights.Add(new UserRight()
                        {
                            UprofileID = rowData["UPROFILEID"].ToString(),
                            ItemID = rowData["ITEMID"].ToString(),
                            Rights = rowData["RIGHTS"]?.ToString()
                        });
                    }

                    return ResultModel<AceUser>.SuccessModelResult(user);
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<AceUser>.FailureModelResult(ex.Message));
            }
        }

        /// <inheritdoc />
        public Task<ResultModel<System.Collections.Generic.IList<AcePersonShort>>> GetPersonsAsync(string search)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    using var aceQuery = ObjectBuilder.GetACEQuery(ae);
                    string searchQuery = "";
                    // Null becomes empty and surrounding spaces are dropped. A blank search
                    // therefore applies no name filter and returns the first 50 persons.
                    search = (search ?? "").Trim();
                    if (!string.IsNullOrEmpty(search))
                    {
                        // Single and double quotes are replaced by the % wildcard, not escaped,
                        // and the text is matched against both "last first" and "first last".
                        // Example: O'Neil becomes O%Neil and still finds a stored O'Neil; "Smith
                        // John" and "John Smith" both find last name Smith, first name John.
                        searchQuery = $" and ((ISNULL([LASTNAME],'') + ' ' +ISNULL([FIRSTNAME],'') like N'%{search.Replace("'", "%").Replace("\"", "%")}%') or (ISNULL([FIRSTNAME],'') + ' ' +ISNULL([LASTNAME],'') like N'%{search.Replace("'", "%").Replace("\"", "%")}%'))";
                    }
                    // The inner join with CARDS keeps only persons holding at least one card, and
                    // DISTINCT removes the repeats that several cards would cause. Classes V and W
                    // and deleted persons are excluded, and at most 50 rows come back, sorted by
                    // last name.
                    API_RETURN_CODES_CS result = aceQuery.Select(@"distinct TOP 50 [PERSONS].[PERSID]
        ,[PERSONS].[LASTNAME]
      ,[PERSONS].[FIRSTNAME]", @"[PERSONS] inner join [CARDS] on [PERSONS].[PERSID]=[CARDS].[PERSID]", "[PERSONS].[PERSCLASS] <> N'V' and [PERSONS].[PERSCLASS] <> N'W' and [PERSONS].[DATEDELETED] is null "+ searchQuery, "LASTNAME");

                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        string errorMessage = $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]";
                        Logger?.LogError(errorMessage);
                        return ResultModel<IList<AcePersonShort>>.FailureModelResult(errorMessage);
                    }

                    // Only the ID and the two names are read, by column name through GetRowData.
                    var acePersons = new List<AcePersonShort>();
                    while (aceQuery.FetchNextRow())
                    {
                        IDictionary<string, string> rowData = GetRowData(aceQuery);
                        var aceUser = new AcePersonShort()
                        {
                            ACEPersonID = rowData["PERSID"],
                            LastName = rowData["LASTNAME"],
                            FirstName = rowData["FIRSTNAME"]
                        };

                        acePersons.Add(aceUser);
                    }

                    return ResultModel<IList<AcePersonShort>>.SuccessModelResult(acePersons);
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<IList<AcePersonShort>>.FailureModelResult(ex.Message));
            }
        }

        /// <inheritdoc />
        public async Task<ResultModel<AceFullPerson>> GetFullPersonAsync(string acePersonId)
        {
            // This method awaits the task, so the catch also sees exceptions that the awaited task
            // rethrows, and it logs them with the person ID.
            try
            {
                return await AceApi.ExecuteAsync(false, (ae) =>
                {
                    // One stopwatch is restarted around each of the three loads, so the trace log
                    // shows person, authorization and card timings separately.
                    var stopwatch = Stopwatch.StartNew();
                    using var aceQuery = ObjectBuilder.GetACEQuery(ae);
                    // Values are read back by position, so the order of this column list is fixed:
                    // 6 is the birth date, 16 and 17 the authorization window, 21 the photo bytes,
                    // 22 and 23 the update stamps, 24 the deletion date. Adding or moving a column
                    // shifts every later index. Dates use style 127, which gives ISO 8601 text.
                    // The inner join with ACPERSONS means a person without that row yields no row.
                    API_RETURN_CODES_CS result = aceQuery.Select(@"[PERSONS].[LASTNAME],
                        [PERSONS].[FIRSTNAME],
                        [PERSONS].[PERSCLASSID],
                        [PERSONS].[ADDITIONALLASTNAME],
                        [PERSONS].[PHONEMOBILE],
                        [PERSONS].[EMAIL],
                        [PERSONS].[DATEOFBIRTH],
                        [PERSONS].[NUMBERPLATE],
                        [PERSONS].[CITY],
                        [PERSONS].[COUNTRY],
                        [PERSONS].[GRADE],
                        [PERSONS].[ZIPCODE],
                        [PERSONS].[STREETHOUSENO],
                        [PERSONS].[REMARK],
                        [PERSONS].[DEPARTMENT],
                        [PERSONS].[JOB],
                        CONVERT(VARCHAR, [ACPERSONS].[AUTHFROM], 127) [AUTHFROM],
                        CONVERT(VARCHAR, [ACPERSONS].[AUTHUNTIL], 127) [AUTHUNTIL],
                        [PERSONS].[PERSNO],
                        [PERSONS].[COMPANYID],
                        CAST([PERSONS].[SEX] as VARCHAR) [SEX],
                        [PHOTOS].[IMAGE],
                        ISNULL([PERSONS].[DATEUPDATED], [PERSONS].[DATECREATED]) [PERSONS_DATEUPDATED],
                        ISNULL([ACPERSONS].[DATEUPDATED], [ACPERSONS].[DATECREATED]) [ACPERSONS_DATEUPDATED],
                        CONVERT(VARCHAR, [PERSONS].[DATEDELETED], 127) [DATEDELETED]", $@"[PERSONS]
                        INNER JOIN [ACPERSONS] ON [ACPERSONS].[PERSID] = [PERSONS].[PERSID]
                        LEFT JOIN [PHOTOS] ON [PHOTOS].[PERSID] = [PERSONS].[PERSID]", "[PERSONS].[PERSID] = '" +
                                                                                      EscapeSqlValue(acePersonId) + "'");

                    // The failure text carries the engine's return code; the log gets it as a
                    // structured value.
                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        Logger?.LogError("[ACE SDK] Fetch data [PERSONS] got the result [{ReturnCode}]", result);
                        return ResultModel<AceFullPerson>.FailureModelResult($"Failed to load person: {result}");
                    }
                    // Only the first row is read, so if a person has several PHOTOS rows, only one
                    // photo is used.
                    aceQuery.FetchNextRow();
                    string dateOfBirthStr = aceQuery.GetRowStringData(6);
                    // Null and the engine's blank date 00/00/0000 both mean no birth date. Any
                    // other value must be in MM/dd/yyyy form, or ParseExact throws.
                    DateTime? dateOfBirth = dateOfBirthStr != null && dateOfBirthStr != "00/00/0000" ? DateTime.ParseExact(dateOfBirthStr, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) : null;
                    string authFromStr = aceQuery.GetRowStringData(16);
                    // AssumeUniversal reads the offset-less ISO text as UTC. Without
                    // AdjustToUniversal, DateTime.Parse returns that instant converted to local
                    // time.
                    DateTime? authFrom = authFromStr != null ? DateTime.Parse(authFromStr, null, System.Globalization.DateTimeStyles.AssumeUniversal) : null;
                    string authUntilStr = aceQuery.GetRowStringData(17);
                    DateTime? authUntil = authUntilStr != null ? DateTime.Parse(authUntilStr, null, System.Globalization.DateTimeStyles.AssumeUniversal) : null;
                    // Kept as raw strings because they are only concatenated into
                    // UpdateIdentifier.
                    string personUpdatedDate = aceQuery.GetRowStringData(22);
                    string acePersonsUpdatedDate = aceQuery.GetRowStringData(23);
                    string dateDeletedStr = aceQuery.GetRowStringData(24);
                    DateTime? dateDeleted = dateDeletedStr != null ? DateTime.Parse(dateDeletedStr, null, System.Globalization.DateTimeStyles.AssumeUniversal) : null;

                    // Gender text 0 maps to Male, 1 to Female, and anything else, null included,
                    // to Unknown. IsDeleted is true whenever DATEDELETED is non-null.
                    // UpdateIdentifier joins the same two update-or-create stamps that
                    // GetPersonDateUpdateAsync returns, so a change to either row changes it.
                    var aceFullPerson = new AceFullPerson
                    {
                        AcePersonId = acePersonId,
                        LastName = aceQuery.GetRowStringData(0),
                        FirstName = aceQuery.GetRowStringData(1),
                        PersonClassId = aceQuery.GetRowStringData(2),
                        Patronymic = aceQuery.GetRowStringData(3),
                        PhoneMobile = aceQuery.GetRowStringData(4),
                        Email = aceQuery.GetRowStringData(5),
                        DateOfBirth = dateOfBirth,
                        CarLicenceNumber = aceQuery.GetRowStringData(7),
                        City = aceQuery.GetRowStringData(8),
                        Country = aceQuery.GetRowStringData(9),
                        Title = aceQuery.GetRowStringData(10),
                        ZipCode = aceQuery.GetRowStringData(11),
                        StreetHouseNo = aceQuery.GetRowStringData(12),
                        Notes = aceQuery.GetRowStringData(13),
                        Department = aceQuery.GetRowStringData(14),
                        Position = aceQuery.GetRowStringData(15),
                        AuthFrom = authFrom,
                        AuthUntil = authUntil,
                        PersNo = aceQuery.GetRowStringData(18),
                        CompanyId = aceQuery.GetRowStringData(19),
                        Gender = aceQuery.GetRowStringData(20) switch
                        {
                            "0" => PersonGender.Male,
                            "1" => PersonGender.Female,
                            _ => PersonGender.Unknown
                        },
                        Photo = aceQuery.GetRowByteArrayData(21),
                        UpdateIdentifier = personUpdatedDate + acePersonsUpdatedDate,
                        IsDeleted = dateDeleted.HasValue
                    };
                    stopwatch.Stop();
                    Logger.LogTrace("Loaded personal data for {AcePersonId} in {Elapsed}", acePersonId, stopwatch.Elapsed);

                    stopwatch.Restart();
                    // ToList runs the lazy iterator to completion here, while the engine handed to
                    // this callback is still in use.
                    aceFullPerson.AuthorizationIds = GetAuthorizationIdsByPersonId(ae, acePersonId).ToList();
                    stopwatch.Stop();
                    Logger.LogTrace("Loaded authorizations for {AcePersonId} in {Elapsed}", acePersonId, stopwatch.Elapsed);

                    stopwatch.Restart();
                    // A failed card query is logged inside GetPersonCards and produces an empty
                    // list, so the person still loads.
                    aceFullPerson.Cards = GetPersonCards(ae, acePersonId);
                    stopwatch.Stop();
                    Logger.LogTrace("Loaded cards for {AcePersonId} in {Elapsed}", acePersonId, stopwatch.Elapsed);
                    stopwatch.Restart();
                    return ResultModel<AceFullPerson>.SuccessModelResult(aceFullPerson);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error while loading person {PersonId} from ACE", acePersonId);
                return ResultModel<AceFullPerson>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message);
            }
        }

        /// <summary>
        /// Reads a person's cards, skipping two usage types, and maps each row by position. If the
        /// query fails, it logs and returns an empty list rather than a failure.
        /// </summary>
        private List<AcePersonCard> GetPersonCards(IAccessEngine ae, string personId)
        {
            var aceFullPersonCards = new List<AcePersonCard>();
            using var aceQuery = ObjectBuilder.GetACEQuery(ae);
            // Deleted cards are not filtered out here; they are flagged through IsDeleted. Index 8
            // is the unnamed deletion-date expression. That works because these rows are read by
            // position, not through GetRowData, which requires names.
            API_RETURN_CODES_CS cardResult = aceQuery.Select(@"[CARDID],
                [CARDNO],
                [CODEDATA],
                [CODEDATA2],
                [CODEDATA3],
                [CODEDATA4],
                [USAGETYPEID],
                [CODELEN],
                CONVERT(VARCHAR, [DATEDELETED], 127), [CODETYPE],
                [CODEVAR]", "[CARDS]",
                "[PERSID] = '" +
                EscapeSqlValue(personId) +
                "' AND [USAGETYPEID] != 'FF00011A00000003' AND" +
                " [USAGETYPEID] != 'FF00011A00000005'");


            if (cardResult != API_RETURN_CODES_CS.eOK)
            {
                Logger?.LogError("[ACE SDK] Fetch data [CARDS] got the result [{ReturnCode}]", cardResult);
                return new List<AcePersonCard>();
            }
            while (aceQuery.FetchNextRow())
            {
                // Null means the card has no deletion date.
                var dateDeletedStr = aceQuery.GetRowStringData(8);
                DateTime? dateDeleted = dateDeletedStr != null ? DateTime.Parse(dateDeletedStr, null, System.Globalization.DateTimeStyles.AssumeUniversal) : null;
                // NumberOfBits, TechnologyType and DataType go through int.Parse, which throws on
                // null or non-numeric text. The two enum casts accept whatever integer comes back,
                // even one without a named member.
                var aceFullPersonCard = new AcePersonCard
                {
                    CardId = aceQuery.GetRowStringData(0),
                    CardNumber = aceQuery.GetRowStringData(1),
                    CodeData = aceQuery.GetRowStringData(2),
                    CodeData2 = aceQuery.GetRowStringData(3),
                    CodeData3 = aceQuery.GetRowStringData(4),
                    CodeData4 = aceQuery.GetRowStringData(5),
                    CardType = aceQuery.GetRowStringData(6) == MobileAccessCardUsageTypeId
                        ? CardTypeEnum.Mobile
                        : CardTypeEnum.Card,
                    NumberOfBits = int.Parse(aceQuery.GetRowStringData(7)),
                    IsDeleted = dateDeleted.HasValue,
                    TechnologyType = (ACECardTypeT)int.Parse(aceQuery.GetRowStringData(9)),
                    DataType = (ACECardVariationT)int.Parse(aceQuery.GetRowStringData(10))
                };

                aceFullPersonCards.Add(aceFullPersonCard);
            }

            return aceFullPersonCards;
        }

        /// <inheritdoc />
        public Task<ResultModel<AcePerson>> GetPersonAsync(string acePersonID)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    var aceFullPerson = new AcePerson();
                    // Uses the person record object rather than a query, so values come from the
                    // IAcePersons properties instead of row columns.
                    IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);
                    var aceErrorCode = personDbObject.Get(acePersonID);
                    // A deletion date later than the 1900 threshold marks a soft-deleted record.
                    // Get's code is then replaced with eRecordDeleted so it takes the failure path
                    // below.
                    if (personDbObject.GetDateDeleted() > new DateTime(1900, 1, 1))
                    {
                        aceErrorCode = API_RETURN_CODES_CS.eRecordDeleted;
                    }
                    if (aceErrorCode == API_RETURN_CODES_CS.eOK)
                    {
                        // A year of 0 or 1 in DATEOFBIRTH counts as no birth date.
                        // DateTime.MinValue in either authorization bound becomes null, which
                        // matches SavePersonAsync writing MinValue for a cleared bound.
                        aceFullPerson = new AcePerson()
                        {
                            ACEPersonID = personDbObject.GetPersonId(),
                            LastName = personDbObject.LASTNAME,
                            FirstName = personDbObject.FIRSTNAME,
                            PersClassID = personDbObject.PERSCLASSID,
                            Patronymic = personDbObject.ADDITIONALLASTNAME,
                            PhoneMobile = personDbObject.PHONEMOBILE,
                            Email = personDbObject.EMAIL,
                            DateOfBirth = personDbObject.DATEOFBIRTH.m_iYear > 1
                                ? new DateTime((int)personDbObject.DATEOFBIRTH.m_iYear,
                                    (int)personDbObject.DATEOFBIRTH.m_iMonth, (int)personDbObject.DATEOFBIRTH.m_iDay)
                                : null,
                            CarLicenceNumber = personDbObject.NUMBERPLATE,
                            City = personDbObject.CITY,
                            Country = personDbObject.COUNTRY,
                            Title = personDbObject.GRADE,
                            ZipCode = personDbObject.ZIPCODE,
                            StreetHouseNo = personDbObject.STREETHOUSENO,
                            Notes = personDbObject.REMARK,
                            Department = personDbObject.DEPARTMENT,
                            Position = personDbObject.JOB,
                            AuthFrom = personDbObject.AUTHFROM != DateTime.MinValue
                                ? personDbObject.AUTHFROM
                                : null,
                            AuthUntil = personDbObject.AUTHUNTIL != DateTime.MinValue
                                ? personDbObject.AUTHUNTIL
                                : null,
                            PersNo = personDbObject.PERSNO
                        };

                        // GenderID stays unset for unknown sex. Male maps to 1 and any other known
                        // value to 2, the numbers SavePersonAsync turns back into the engine's
                        // values.
                        if (personDbObject.SEX != ACESexT.eUnknown)
                        {
                            aceFullPerson.GenderID = personDbObject.SEX == ACESexT.eM ? 1 : 2;
                        }

                        // Company fields are copied only when the company record loads. An ID the
                        // engine cannot load leaves both CompanyID and CompanyName empty.
                        if (!string.IsNullOrEmpty(personDbObject.COMPANYID))
                        {
                            IAceCompanies acePersComp = ObjectBuilder.GetACECompanies(ae);
                            if (acePersComp.Get(personDbObject.COMPANYID) == API_RETURN_CODES_CS.eOK)
                            {
                                aceFullPerson.CompanyID = personDbObject.COMPANYID;
                                aceFullPerson.CompanyName = acePersComp.NAME;
                            }
                        }


                        // Two calls are needed: the first reports the size, the second fills a
                        // buffer of that size. A size of 0 leaves Photo unset.
                        int photoSize = 0;
                        personDbObject.GetPhotoSize(ref photoSize);
                        if (photoSize > 0)
                        {
                            byte[] photo = new byte[photoSize];

                            personDbObject.GetPhoto(photo, ref photoSize);

                            aceFullPerson.Photo = photo;
                        }

                        // Full authorization records are loaded here, while GetFullPersonAsync
                        // loads only their IDs.
                        aceFullPerson.Authorizations = GetAuthorizationsByPersonId(ae, acePersonID);

                        return ResultModel<AcePerson>.SuccessModelResult(aceFullPerson);
                    }

                    // A deleted person and a person that failed to load both give
                    // PersonNotFoundInAMS. Only the deleted case sets IsNotFound, and the message
                    // text goes to the log, not into the result.
                    var errorMessage = $"[ACE SDK] Fetch data [PERSONS] got the result [{aceErrorCode}]";
                    var isNotFound = false;
                    if (aceErrorCode == API_RETURN_CODES_CS.eRecordDeleted)
                    {
                        errorMessage = $"The person has been deleted";
                        isNotFound = true;
                    }
                    Logger?.LogError(errorMessage);
                    var failureResult = ResultModel<AcePerson>.FailureModelResult(errorCode: ErrorCode.PersonNotFoundInAMS);
                    failureResult.IsNotFound = isNotFound;
                    return failureResult;
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<AcePerson>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message));
            }
        }


        /// <summary>
        /// Lazy iterator. The query is created on the first MoveNext and disposed when enumeration
        /// ends or the enumerator is disposed. It must therefore be consumed while the engine is
        /// still valid, as the ToList in GetFullPersonAsync does.
        /// </summary>
        private IEnumerable<string> GetAuthorizationIdsByPersonId(IAccessEngine ae, string acePersonId)
        {
            using var aceQuery = ObjectBuilder.GetACEQuery(ae);
            aceQuery.Select(@"[AUTHID]", @"[AUTHPERPERSON]", "[PERSID] = '" + EscapeSqlValue(acePersonId) + "'");
            while (aceQuery.FetchNextRow())
            {
                yield return aceQuery.GetRowStringData(0);
            }
        }

        /// <summary>
        /// Eager counterpart that returns full records. SHORTNAME goes to Name and NAME to
        /// Description, the same mapping GetAuthorizationsAsync uses.
        /// </summary>
        private List<AceAuthorization> GetAuthorizationsByPersonId(IAccessEngine ae, string acePersonId)
        {
            var authorizations = new List<AceAuthorization>();
            using var aceQuery = ObjectBuilder.GetACEQuery(ae);
            aceQuery.Select(@"[AUTHORIZATIONS].[AUTHID]
                        ,[AUTHORIZATIONS].[SHORTNAME]
                        ,[AUTHORIZATIONS].[NAME]", @"[AUTHPERPERSON] inner join [AUTHORIZATIONS] on [AUTHPERPERSON].[AUTHID]=[AUTHORIZATIONS].[AUTHID]", " [AUTHPERPERSON].[PERSID] = '" + EscapeSqlValue(acePersonId) + "'");
            while (aceQuery.FetchNextRow())
            {
                var authorization = new AceAuthorization
                {
                    AuthorizationID = aceQuery.GetRowStringData(0),
                    Name = aceQuery.GetRowStringData(1),
                    Description = aceQuery.GetRowStringData(2)
                };

                authorizations.Add(authorization);
            }

            return authorizations;
        }

        /// <inheritdoc />
        public ResultModel LicenseVerification()
        {
            // There are three possible outcomes: a cached OK result, a freshly computed result, or
            // null when the engine callback did not run. Callers must handle null. Example: while
            // the three-second flag is set, every call returns null without contacting the engine.
            bool amsNotAvailable;
            try
            {
                // The check outside the lock keeps the common cached case cheap. The repeated
                // check inside the lock stops threads that were waiting from calling the engine
                // again after another thread has already cached a result.
                if (!Cache.TryGetValue(LicenseVerificationKey, out ResultModel result))
                {
                    lock (cachedLockLicense)
                    {
                        if (!Cache.TryGetValue(LicenseVerificationKey, out result))
                        {
                            amsNotAvailable = true;

                            // check is server not available cache has any entry
                            // if any entry found no need to call again, this will help to fat loading
                            if (Cache.TryGetValue(ServerIsNotAvailablenKey, out amsNotAvailable) && amsNotAvailable)
                            {
                                // Returning from inside the lock statement releases the lock. A
                                // recent unavailability is treated the same way as a fresh one.
                                return null;
                            }

                            // Reset because TryGetValue sets it to false on a miss. Only the
                            // callback clears it, so it stays true exactly when ExecuteAsync never
                            // ran the callback.
                            amsNotAvailable = true;
                            // The async call is blocked on with GetAwaiter().GetResult() while the
                            // lock is held, so other callers wait for it. A lock statement cannot
                            // contain an await.
                            result = AceApi.ExecuteAsync(false, (ae) =>
                            {
                                amsNotAvailable = false;

                                if (ae.IsLicenseActive(LicenseKeyName))
                                {
                                    Logger.LogInformation($"[Custom][ACE SDK] ICredentialManagementLicenseKey Success result");
                                    return ResultModel.SuccessResult();
                                }

                                Logger.LogWarning($"[Custom][ACE SDK] IsCredentialManagementLicenseKey Failure result");

                                return ResultModel.FailureResult();
                            }).GetAwaiter().GetResult();
                            // Example: if the engine is unreachable, the flag is cached for three
                            // seconds and null is returned. A burst of requests in that window
                            // then gets null straight from the cache instead of each one waiting
                            // on the engine.
                            if (amsNotAvailable)
                            {
                                MemoryCacheEntryOptions serverIsNotAvailableCacheEntryOptions = new MemoryCacheEntryOptions()
                                    .SetAbsoluteExpiration(TimeSpan.FromSeconds(3));

                                // save the value is server not available in cache for about 3 second, this
                                // this wilL helo with the server is busy, when auth app loading multiple request will call license verification
                                // multiple request will goto infinite loop, caues a slow loading
                                Cache.Set(ServerIsNotAvailablenKey, amsNotAvailable, serverIsNotAvailableCacheEntryOptions);

                                return null;
                            }

                            // Only an OK result is cached: it is dropped after 15 minutes without
                            // reads and after 35 minutes at most. A failed licence check is not
                            // stored, so it is computed again on every call.
                            if (result.ResultCode == ResultCode.OK)
                            {
                                MemoryCacheEntryOptions cacheEntryOptions = new MemoryCacheEntryOptions()
                                    .SetSlidingExpiration(TimeSpan.FromMinutes(15))
                                    .SetAbsoluteExpiration(TimeSpan.FromMinutes(35));
                                Cache.Set(LicenseVerificationKey, result, cacheEntryOptions);
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // An exception becomes a ServerSideException failure, and nothing is cached for
                // it.
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(errorCode: ErrorCode.ServerSideException, ex.Message);
            }
        }

        /// <summary>
        /// Gate for CreateCardMobile. The mobile licence must be active, and the current
        /// MaxMobileCards count must be below its maximum.
        /// </summary>
        private ResultModel LicenseMobileCanCreateNewVerification(IAccessEngine ae)
        {
            if (!ae.IsLicenseActive(LicenseMobileKeyName))
            {
                // License not active
                Logger.LogInformation("License not active: IsMobileACS", LicenseMobileKeyName);
                return ResultModel.FailureResult(ErrorCode.MobileAccessLicenceNotActive);
            }

            var maximumLicense = ae.GetMaxLicenseValue("MaxMobileCards");
            var currentLicense = ae.GetCurrentLicenseValue("MaxMobileCards");

            // Example: a maximum of 100 with a current count of 100 fails with
            // MobileAccessLimitExceeded and carries the maximum as text; a current count of 99
            // passes.
            if (maximumLicense <= currentLicense)
            {
                //can not add more cards
                Logger.LogInformation($"Mobile access limit exceeded. Maximum allowed number of cards: {maximumLicense}", maximumLicense);
                return ResultModel.FailureResult(ErrorCode.MobileAccessLimitExceeded, maximumLicense.ToString());
            }

            return ResultModel.SuccessResult();
        }

        /// <inheritdoc />
        public async Task<ResultModel<IList<Company>>> GetCompaniesAsync()
        {
            Logger?.LogDebug("Load companies from ACE");
            try
            {
                return await AceApi.ExecuteAsync(false, (ae) =>
                {
                    var companies = new List<Company>();
                    using var aceQuery = ObjectBuilder.GetACEQuery(ae);

                    // Only companies without a deletion date are read. The last column is the
                    // update time, or the creation time when never updated, as ISO 8601 text.
                    API_RETURN_CODES_CS result = aceQuery.Select(@"[COMPANYID], [COMPANYNO], [NAME], CONVERT(VARCHAR, ISNULL([DATEUPDATED], [DATECREATED]), 127) [DATEUPDATED]", "[COMPANIES]", "[DATEDELETED] is null");

                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        Logger?.LogError("[ACE SDK] Fetch data [COMPANIES] got the result [{ReturnCode}]", result);
                        return ResultModel<IList<Company>>.FailureModelResult();
                    }

                    while (aceQuery.FetchNextRow())
                    {
                        // Parsed the same way as the person dates in GetFullPersonAsync: read as
                        // UTC and returned in local time.
                        DateTime lastUpdated = DateTime.Parse(aceQuery.GetRowStringData(3), null, System.Globalization.DateTimeStyles.AssumeUniversal);
                        var company = new Company
                        {
                            CompanyID = aceQuery.GetRowStringData(0),
                            CompanyNO = aceQuery.GetRowStringData(1),
                            Name = aceQuery.GetRowStringData(2),
                            LastUpdated = lastUpdated
                        };
                        companies.Add(company);
                    }

                    return ResultModel<IList<Company>>.SuccessModelResult(companies);
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, "Error while fetching companies");
                return ResultModel<IList<Company>>.FailureModelResult(ex.Message);
            }
        }

        /// <summary>
        /// Finds a company only through a non-deleted person who references it. Each row is a
        /// person-company pair, so with TOP 2 the same company can appear twice. A failed query is
        /// logged and gives an empty list.
        /// </summary>
        private List<Company> GetCompanyByID(IAccessEngine ae, string companyID)
        {
            var companies = new List<Company>();

            using var aceQuery = ObjectBuilder.GetACEQuery(ae);

            API_RETURN_CODES_CS result = aceQuery.Select(@"TOP 2 [COMPANIES].[COMPANYID]
                            ,[PERSONS].[PERSID]
                        ,[COMPANIES].[NAME]
                          ,[COMPANIES].[DATEDELETED]
                          ", "[PERSONS] inner join [COMPANIES] on [COMPANIES].[COMPANYID]=[PERSONS].COMPANYID", "[PERSONS].[DATEDELETED] is null and [PERSONS].[COMPANYID]=N'" + EscapeSqlValue(companyID) + "'");

            if (result == API_RETURN_CODES_CS.eOK)
            {
                while (aceQuery.FetchNextRow())
                {
                    IDictionary<string, string> rowData = GetRowData(aceQuery);
                    var company = new Company
                    {
                        CompanyID = rowData["COMPANYID"],
                        Name = rowData["NAME"],
                    };
                    companies.Add(company);
                }
            }
            else
            {
                Logger?.LogError($"[ACE SDK] Fetch data [PERSONS] got the result [{result}]");
            }

            return companies;
        }

        /// <summary>
        /// Exact name match, with no wildcards, among non-deleted companies. Every match is
        /// returned; an empty list means none was found or the query failed.
        /// </summary>
        private List<Company> SearchCompany(IAccessEngine ae, string companyName)
        {
            var companies = new List<Company>();

            using var aceQuery = ObjectBuilder.GetACEQuery(ae);

            API_RETURN_CODES_CS result = aceQuery.Select(@"[COMPANYID]
        ,[COMPANYNO]
      ,[NAME]
      ,[DATEDELETED]
      ", "[COMPANIES]", "[DATEDELETED] is null and [NAME]=N'" + EscapeSqlValue(companyName) + "'");

            if (result == API_RETURN_CODES_CS.eOK)
            {
                while (aceQuery.FetchNextRow())
                {
                    IDictionary<string, string> rowData = GetRowData(aceQuery);
                    var company = new Company
                    {
                        CompanyID = rowData["COMPANYID"],
                        CompanyNO = rowData["COMPANYNO"],
                        Name = rowData["NAME"],
                    };
                    companies.Add(company);
                }
            }
            else
            {
                Logger?.LogError("[ACE SDK] Fetch data [COMPANIES] got the result [{returnCode}]", result);
            }

            return companies;
        }

        /// <inheritdoc />
        public async Task<ResultModel<Models.Persons.PersonEditFromACE>> SavePersonAsync(Models.Persons.PersonEdit person, List<AceAuthorization> previouslyAuthorizations, Dictionary<string, ConfigurationSystemByGroup> fieldAccess, string acePersonID)
        {
            try
            {
                // In preview mode nothing is written, and a fixed placeholder ID flagged as new is
                // returned.
                if (IsActivePreviewMode())
                {
                    return ResultModel<Models.Persons.PersonEditFromACE>.SuccessModelResult(new Models.Persons.PersonEditFromACE(person)
                    {
                        ACEPersonID = "testPersonID",
                        IsNewACEPersonID = true,
                    });
                }

                Logger.LogInformation("[Custom][ACE SDK] Save person. Last name: {LastName}.  ACEPersonID: {PersonId}. ACEUserID: {UserId}", person.LastName, person.ACEPersonID, acePersonID);

                // Person classes are loaded before the engine call because the class's
                // locked-profile flag decides below whether authorizations may change. If they
                // cannot be loaded, the save is aborted.
                var personClassesResult = await GetPersClassesAsync();

                if (personClassesResult.ResultCode == ResultCode.Failure)
                {
                    Logger?.LogError("Could not save person as person classes could not be loaded");

                    // Could not load person classes -> Failure
                    return ResultModel<Models.Persons.PersonEditFromACE>.FailureModelResult();
                }

                // IsActivePreviewMode returned false a moment ago, so this normally passes false
                // as well.
                return await AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    // Snapshot of the incoming data. On success it is returned with the engine's
                    // person ID and the stored authorizations filled in.
                    var compareRes = new Models.Persons.PersonEditFromACE(person);
                    IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);

                    API_RETURN_CODES_CS result;
                    //** CREATE new person **//
                    if (string.IsNullOrEmpty(person.ACEPersonID))
                    {
                        // A new person is first added with only a last name and then reloaded by
                        // its new ID. The record object is then in the same loaded state as in the
                        // update branch before the remaining fields are written.
                        personDbObject.LASTNAME = person.LastName;
                        result = personDbObject.Add();

                        if (result == API_RETURN_CODES_CS.eOK)
                        {
                            // The caller's PersonEdit is changed here: its ACEPersonID now holds
                            // the new engine ID.
                            person.ACEPersonID = personDbObject.GetPersonId();
                            result = personDbObject.Get(person.ACEPersonID);

                            compareRes.ACEPersonID = person.ACEPersonID;
                            compareRes.IsNewACEPersonID = true;
                        }
                    }
                    //** UPDATE person **//
                    else
                    {
                        // Same soft-delete test as in GetPersonAsync: a deletion date after the
                        // 1900 threshold turns the result into eRecordDeleted.
                        result = personDbObject.Get(person.ACEPersonID);
                        if (personDbObject.GetDateDeleted() > new DateTime(1900, 1, 1))
                        {
                            result = API_RETURN_CODES_CS.eRecordDeleted;
                        }

                        compareRes.ACEPersonID = person.ACEPersonID;
                    }

                    // A person that is missing, deleted or could not be created all end with
                    // PersonNotFoundInAMS. Only the logged text differs.
                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        var errorMessage = $"[ACE SDK] Fetch data [ACEPersons] got the result [{result}]";
                        if (result == API_RETURN_CODES_CS.eRecordDeleted)
                        {
                            errorMessage = $"The person has been deleted";
                        }
                        Logger?.LogError(errorMessage);
                        return ResultModel<Models.Persons.PersonEditFromACE>.FailureModelResult(errorCode: ErrorCode.PersonNotFoundInAMS);
                    }

                    // Last name is always written. Every other field is written only when the
                    // field-access map allows it, so a field the user may not edit keeps its
                    // stored value.
                    personDbObject.LASTNAME = person.LastName;


                    if (fieldAccess.HaveAccessToField("PersonPersNo"))
                    {
                        personDbObject.PERSNO = person.PersNo;
                    }
                    if (fieldAccess.HaveAccessToField("PersonNotes"))
                    {
                        personDbObject.REMARK = person.Notes;
                    }
                    if (fieldAccess.HaveAccessToField("PersonFirstName"))
                    {
                        personDbObject.FIRSTNAME = person.FirstName;
                    }
                    if (fieldAccess.HaveAccessToField("PersonClass"))
                    {
                        personDbObject.PERSCLASSID = person.PersClassID;
                    }
                    if (fieldAccess.HaveAccessToField("PersonPatronymic"))
                    {
                        personDbObject.ADDITIONALLASTNAME = person.Patronymic;
                    }
                    if (fieldAccess.HaveAccessToField("PersonZipCode"))
                    {
                        personDbObject.ZIPCODE = person.ZipCode;
                    }
                    if (fieldAccess.HaveAccessToField("PersonStreetAndNumber"))
                    {
                        personDbObject.STREETHOUSENO = person.StreetHouseNo;
                    }
                    if (fieldAccess.HaveAccessToField("PersonCity"))
                    {
                        personDbObject.CITY = person.City;
                    }
                    if (fieldAccess.HaveAccessToField("PersonCountry"))
                    {
                        personDbObject.COUNTRY = person.Country;
                    }
                    if (fieldAccess.HaveAccessToField("PersonEmail"))
                    {
                        personDbObject.EMAIL = person.Email;
                    }
                    if (fieldAccess.HaveAccessToField("PersonPhoneNumber"))
                    {
                        personDbObject.PHONEMOBILE = person.PhoneMobile;
                    }
                    if (fieldAccess.HaveAccessToField("PersonLicensePlateNumber"))
                    {
                        personDbObject.NUMBERPLATE = person.CarLicenceNumber;
                    }
                    if (fieldAccess.HaveAccessToField("PersonPosition"))
                    {
                        personDbObject.JOB = person.Position;
                    }
                    if (fieldAccess.HaveAccessToField("PersonTitle"))
                    {
                        personDbObject.GRADE = person.Title;
                    }
                    if (fieldAccess.HaveAccessToField("PersonDepartment"))
                    {
                        personDbObject.DEPARTMENT = person.Department;
                    }

                    if (fieldAccess.HaveAccessToField("PersonAuthFrom"))
                    {
                        // A null bound is stored as DateTime.MinValue, which GetPersonAsync turns
                        // back into null.
                        personDbObject.AUTHFROM = (person.AuthFrom != null) ? (DateTime)person.AuthFrom : DateTime.MinValue;
                    }
                    if (fieldAccess.HaveAccessToField("PersonAuthUntil"))
                    {
                        personDbObject.AUTHUNTIL = (person.AuthUntil != null) ? (DateTime)person.AuthUntil : DateTime.MinValue;
                    }
                    if (fieldAccess.HaveAccessToField("PersonGender"))
                    {
                        // GenderID 2 becomes female, any other positive value male, and null or 0
                        // unknown. GetPersonAsync maps female back to 2 and male to 1.
                        if (person.GenderID != null && person.GenderID > 0)
                        {
                            personDbObject.SEX = (person.GenderID == 2) ? ACESexT.eF : ACESexT.eM;
                        }
                        else
                        {
                            personDbObject.SEX = ACESexT.eUnknown;
                        }
                    }
                    if (fieldAccess.HaveAccessToField("PersonDateOfBirth"))
                    {
                        // ACEDateT takes day, month and year in that order. A null birth date is
                        // written as an empty ACEDateT.
                        personDbObject.DATEOFBIRTH = (person.DateOfBirth != null) ? new ACEDateT((uint)person.DateOfBirth.Value.Day, (uint)person.DateOfBirth.Value.Month, (uint)person.DateOfBirth.Value.Year) : new ACEDateT();
                    }

                    if (fieldAccess.HaveAccessToField("PersonCompany"))
                    {
                        // A null or empty company ID is written as an empty string, which clears
                        // the company.
                        personDbObject.COMPANYID = string.IsNullOrEmpty(person.ACECompanyID) ? string.Empty : person.ACECompanyID;
                    }

                    // Update runs before the photo and authorization calls. Its code stays in
                    // result, because the photo code goes to its own variable and the
                    // authorization calls' codes are not read, and it is checked only after those
                    // steps.
                    result = personDbObject.Update();

                    // Either photo permission allows a photo change. A null PhotoID removes the
                    // stored photo. A PhotoID with a non-empty PhotoPath uploads it as JPG. A
                    // PhotoID with an empty PhotoPath leaves the photo as it is. A failed upload
                    // is only logged.
                    if (fieldAccess.HaveAccessToField("PersonUploadPhoto") || fieldAccess.HaveAccessToField("PersonCapturePhoto"))
                    {
                        if (person.PhotoID != null)
                        {
                            if (person.PhotoPath?.Length > 0)
                            {
                                var resultPhoto = personDbObject.SetPhoto(person.PhotoPath, person.PhotoPath.Length, "JPG");

                                if (resultPhoto != API_RETURN_CODES_CS.eOK)
                                {
                                    Logger?.LogError("[ACE SDK] Photo has not been uploaded [{Photo}]", resultPhoto);
                                }
                            }
                        }
                        else
                        {
                            personDbObject.DeletePhoto();
                        }
                    }

                    // Assign authorizations
                    var personClass = personClassesResult.Model.FirstOrDefault(x => x.PersClassID == personDbObject.PERSCLASSID);
                    // The class is looked up by the ID now on the record, so a class change
                    // written above already counts. Authorizations change only when that class is
                    // unknown or its access profile is not locked.
                    if (personClass == null || (personClass != null && !personClass.HasLockedAccessProfile))
                    {
                        // Remove old authorizations
                        foreach (AceAuthorization auth in previouslyAuthorizations)
                        {
                            // The diff is done by AuthorizationID. Example: previously A and B,
                            // now B and C: A is removed here, C is added in the next loop, and B
                            // is left alone.
                            if (!person.Authorizations.Any(a => a.AuthorizationID == auth.AuthorizationID))
                            {
                                personDbObject.RemoveAuthorization(auth.AuthorizationID);
                            }
                        }

                        // Adds only authorizations that were not in the previous set, so an
                        // unchanged one is never added twice.
                        foreach (AceAuthorization auth in person.Authorizations)
                        {
                            if (!previouslyAuthorizations.Any(a => a.AuthorizationID == auth.AuthorizationID))
                            {
                                personDbObject.AddAuthorization(auth.AuthorizationID);
                            }
                        }
                    }


                    // An Update failure becomes a ServerSideException whose message carries the
                    // engine code.
                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        Logger?.LogError("[ACE SDK] Update data [ACEPersons] got the result [{ReturnCode}]", result);
                        return ResultModel<Models.Persons.PersonEditFromACE>.FailureModelResult(errorCode: ErrorCode.ServerSideException, $"[ACE SDK] Update data [ACEPersons] got the result [{result}]");
                    }
                    // Authorizations are read again from the engine, so the returned person shows
                    // what is stored rather than what was requested.
                    compareRes.Person.Authorizations = GetAuthorizationsByPersonId(ae, compareRes.ACEPersonID);
                    return ResultModel<Models.Persons.PersonEditFromACE>.SuccessModelResult(
                        compareRes);
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, "Error while creating / updating person");
                return ResultModel<Models.Persons.PersonEditFromACE>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message);
            }
        }

        /// <summary>
        /// Checks whether the card is in the system
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public Task<ResultModel<CardInfo>> CheckFreeCardAsync(PersonCard number)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    // GetCards matches by suffix in SQL; the lookup below narrows that to equal
                    // values.
                    var modelResult = GetCards(ae, new List<PersonCard> { number });
                    if (modelResult.ResultCode == ResultCode.Failure)
                    {
                        return ResultModel<CardInfo>.FailureModelResult(errorCode: ErrorCode.ServerSideException, modelResult.Errors);
                    }

                    // Both sides are trimmed with TrimZerosCard and compared for equality, with
                    // CodeData and CodeData2 allowed to match in either slot. Example: searching
                    // 1234 can bring back a card whose data ends in 991234 from the SQL, but that
                    // card fails this comparison.
                    var exist = modelResult.Model.FirstOrDefault(c =>
                        number.CodeData.TrimZerosCard() == c.CODEDATA.TrimZerosCard()
                        || number.CodeData.TrimZerosCard() == c.CODEDATA2.TrimZerosCard()
                        || (!string.IsNullOrEmpty(number.CodeData2)
                            && (number.CodeData2.TrimZerosCard() == c.CODEDATA.TrimZerosCard()
                                || number.CodeData2.TrimZerosCard() == c.CODEDATA2.TrimZerosCard())));

                    // Finding nothing and finding a mobile card are reported the same way:
                    // CardNotFound with IsNotFound set. A found non-mobile card is the success
                    // case.
                    if (exist == null || exist.CardTypeID == 1)
                    {
                        // not found or this is mobile-card -> it is ok
                        var notFoundResult = ResultModel<CardInfo>.FailureModelResult(errorCode: ErrorCode.CardNotFound);
                        notFoundResult.IsNotFound = true;

                        Logger?.LogWarning($"[ACE SDK] CARD not found: {number}");
                        return notFoundResult;
                    }

                    return ResultModel<CardInfo>.SuccessModelResult(exist);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<CardInfo>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message));
            }
        }

        /// <summary>
        /// Loads cards with STATUS 1 and no deletion date, together with their usage-type value.
        /// With card numbers it filters by them and returns every match sorted by CARDNO. Without
        /// numbers it pages by offset and fetch. aceCardID narrows the result to one card in either
        /// mode.
        /// </summary>
        private ResultModel<IList<CardInfo>> GetCards(IAccessEngine ae, IList<PersonCard> numbers, int offset = 0, int fetch = 10, string aceCardID = null)
        {
            using var aceQuery = ObjectBuilder.GetACEQuery(ae);
            var searchCard = "";
            // Example: offset 20 and fetch 10 give the sort text "CARDNO OFFSET 20 ROWS FETCH NEXT
            // 10 ROWS ONLY", which selects rows 21 to 30.
            var fetchQuery = "CARDNO OFFSET " + offset + " ROWS FETCH NEXT " + fetch + " ROWS ONLY";
            if (numbers != null && numbers.Any())
            {
                var useCodeData2 = new List<string>();
                foreach (var number in numbers)
                {
                    var codedata2AllCards = "";
                    // CodeData2 is searched as well only when it is non-empty after trimming.
                    if (!string.IsNullOrEmpty(number.CodeData2.TrimZerosCard()))
                    {
                        codedata2AllCards = $" or ( CONVERT(VARCHAR(max), [CODEDATA], 2) like '%{EscapeSqlValue(number.CodeData2.TrimZerosCard())}' ) or ( CONVERT(VARCHAR(max), [CODEDATA2], 2) like '%{EscapeSqlValue(number.CodeData2.TrimZerosCard())}' )";
                    }
                    // Each number adds one OR group that matches CODEDATA or CODEDATA2, converted
                    // with style 2, ending with the trimmed value. The like pattern has a leading
                    // % only, so this is a suffix match.
                    useCodeData2.Add($" ( ( CONVERT(VARCHAR(max), [CODEDATA], 2) like '%{EscapeSqlValue(number.CodeData.TrimZerosCard())}' ) or ( CONVERT(VARCHAR(max), [CODEDATA2], 2) like '%{EscapeSqlValue(number.CodeData.TrimZerosCard())}' ) {codedata2AllCards}  ) ");
                }
                searchCard = " and (" + string.Join(" or ", useCodeData2) + ")";
                // With a number filter the paging is dropped and every matching card is returned.
                // DeassignmentCardsAsync keeps each such filter to ten numbers.
                fetchQuery = "CARDNO";
            }
            var whereClause = "[STATUS] = 1 and [DATEDELETED] is null " + searchCard;
            if (!string.IsNullOrEmpty(aceCardID))
            {
                whereClause += " and [CARDS].[CARDID] = '" + EscapeSqlValue(aceCardID) + "'";
            }
            API_RETURN_CODES_CS result = aceQuery.Select(@"[CARDS].[CARDID]
                    ,[CARDS].[PERSID]
                    ,[CARDS].[CARDNO]
                    ,[CARDS].[CODEDATA]
                    ,[CARDS].[CODEDATA2]
                    ,[CARDUSAGETYPES].[VALUE] [CARDTYPE]", "[CARDS] left join [CARDUSAGETYPES] on [CARDS].[USAGETYPEID] = [CARDUSAGETYPES].[USAGETYPEID]", whereClause, fetchQuery);

            if (result != API_RETURN_CODES_CS.eOK)
            {
                var errorMessage = $"[ACE SDK] Fetch data [CARDS] got the result [{result}]";
                Logger?.LogError(errorMessage);
                return ResultModel<IList<CardInfo>>.FailureModelResult(errorCode: ErrorCode.ServerSideException, errorMessage);
            }

            var cardInfoList = new List<CardInfo>();

            while (aceQuery.FetchNextRow())
            {
                IDictionary<string, string> rowData = GetRowData(aceQuery);
                // CardTypeID is 1 when the usage-type value equals MobileCardType, and 0
                // otherwise, including for a card with no usage type.
                var cardOnServer = new CardInfo
                {
                    Number = rowData["CARDNO"],
                    CODEDATA = rowData["CODEDATA"],
                    CODEDATA2 = rowData["CODEDATA2"],
                    ACECardID = rowData["CARDID"],
                    PersonID = rowData["PERSID"],
                    CardTypeID = rowData["CARDTYPE"] == MobileCardType ? 1 : 0
                };

                cardInfoList.Add(cardOnServer);
            }

            return ResultModel<IList<CardInfo>>.SuccessModelResult(cardInfoList);
        }

        /// <inheritdoc />
        public Task<ResultModel<IList<CardInfo>>> AssignmentCardsAsync(string personID, IList<PersonCard> personCards, string aceUserID)
        {
            try
            {
                // Preview mode returns an empty success without touching the engine.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<IList<CardInfo>>.SuccessModelResult(new List<CardInfo>()));
                }

                // personCards is enumerated here for the log, so a null list already fails at this
                // point and lands in the catch.
                Logger?.LogInformation($"[Custom][ACE SDK] Add cards to person. personID: {personID}.  Numbers: {string.Join(", ", personCards.Select(n => n.CardNumber))}. ACEUserID: {aceUserID}");
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    // An empty card list is a success with no cards.
                    if (!personCards.Any())
                    {
                        return ResultModel<IList<CardInfo>>.SuccessModelResult(new List<CardInfo>());
                    }

                    var cardInfoList = new List<CardInfo>();

                    IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);
                    bool anyError = false;
                    API_RETURN_CODES_CS result = personDbObject.Get(personID);

                    // Soft-deleted persons are handled as not found, the same as in the other
                    // person lookups.
                    if (personDbObject.GetDateDeleted() > new DateTime(1900, 1, 1))
                    {
                        result = API_RETURN_CODES_CS.eRecordDeleted;
                    }

                    if (result == API_RETURN_CODES_CS.eOK)
                    {
                        // Each card is first created as a new engine card record and then attached
                        // to the person. A failure at either step logs, sets anyError and moves on
                        // to the next card.
                        foreach (var card in personCards)
                        {
                            IAceCards cardDbObject = ObjectBuilder.GetACECards(ae);
                            cardDbObject.CARDNO = card.CardNumber;
                            // The engine receives CodeDataUint and CodeData2Uint as decimal text,
                            // while the returned CardInfo keeps the caller's original CodeData
                            // strings.
                            cardDbObject.CODEDATA = card.CodeDataUint.ToString();
                            cardDbObject.CODEDATA2 = card.CodeData2Uint.ToString();
                            cardDbObject.CODELEN = (short)card.CodeLength;
                            cardDbObject.CODETYPE = card.AceCardType;
                            cardDbObject.CODEVAR = card.AceCardVariation;
                            result = cardDbObject.Add();
                            if (result != API_RETURN_CODES_CS.eOK)
                            {
                                Logger?.LogWarning($"[Custom][ACE SDK] Can not create card. Status: {result}.. Number: {card.CardNumber}  CODEDATA: {card.CodeData}");
                                anyError = true;
                                continue;
                            }

                            // The new engine card ID is written back onto the caller's PersonCard.
                            card.ACECardID = cardDbObject.GetCardId();

                            result = personDbObject.AddCard(card.ACECardID);
                            if (result != API_RETURN_CODES_CS.eOK)
                            {
                                Logger?.LogWarning($"[Custom][ACE SDK] System can't add card to person. Status: {result}.  Numbers: {cardDbObject.CARDNO}.  CODEDATA: {cardDbObject.CODEDATA}. personID: {personID}");
                                anyError = true;
                                continue;
                            }

                            cardInfoList.Add(new CardInfo
                            {
                                ACECardID = card.ACECardID,
                                PersonID = personID,
                                Number = card.CardNumber,
                                CODEDATA = card.CodeData,
                                CODEDATA2 = card.CodeData2,
                                CardTypeID = card.CardTypeID,
                                AceCardType = card.AceCardType,
                                AceCardVariation = card.AceCardVariation,
                                CodeLength = card.CodeLength
                            });
                        }
                    }
                    else
                    {
                        // A missing person and a soft-deleted person both give IsNotFound.
                        var resultError = ResultModel<IList<CardInfo>>.FailureModelResult($"Person not found: {personID}");
                        resultError.IsNotFound = true;
                        Logger?.LogWarning($"[ACE SDK] ACEPersons not found: {personID}. Result: {result}");
                        return resultError;
                    }

                    // A single failed card fails the whole call, and the failure result carries no
                    // card list, even for cards that were already attached.
                    if (anyError || (!cardInfoList.Any() && personCards.Any()))
                    {
                        var resultError = ResultModel<IList<CardInfo>>.FailureModelResult("The system could not add cards to the person");
                        Logger?.LogWarning($"[ACE SDK] The system could not add cards to the person: {personID}");
                        return resultError;
                    }

                    return ResultModel<IList<CardInfo>>.SuccessModelResult(cardInfoList);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<IList<CardInfo>>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message));
            }
        }

        /// <inheritdoc />
        public Task<ResultModel<List<string>>> DeassignmentCardsAsync(IList<PersonCard> numbers, string skipPersonID, string acePersonID)
        {
            try
            {
                // Preview mode returns the caller's ACECardIDs as if every card had been removed.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<List<string>>.SuccessModelResult(numbers.Select(v => v.ACECardID).ToList()));
                }

                Logger?.LogInformation("[Custom][ACE SDK] Remove cards from all person. Numbers: " + string.Join(", ", numbers.Select(n => n.CardNumber)) + ". ACEUserID: " + acePersonID);
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    if (!numbers.Any())
                    {
                        return ResultModel<List<string>>.SuccessModelResult(new List<string>());
                    }

                    var existingNumbers = new List<CardInfo>();
                    // Numbers are looked up ten at a time. Example: 23 numbers give i = 0, 1, 2
                    // and batches of 10, 10 and 3. A failure in any batch ends the call with that
                    // failure.
                    for (int i = 0; i * 10 < numbers.Count; i++)
                    {
                        var resultCards = GetCards(ae, numbers.Skip(i * 10).Take(10).ToList());
                        if (resultCards.ResultCode == ResultCode.Failure)
                        {
                            return ResultModel<List<string>>.FailureModelResult(resultCards.Errors);
                        }

                        existingNumbers.AddRange(resultCards.Model);
                    }
                    // The requested cards are turned into CardInfo so that the Contains below can
                    // compare them with the found cards through CardInfo's equality.
                    var numbersInfo = numbers.Select(n => new CardInfo
                    {
                        CODEDATA = n.CodeData,
                        CODEDATA2 = n.CodeData2,
                        Number = n.CardNumber,
                        CardTypeID = n.CardTypeID
                    }).ToList();
                    var deleteCardIds = new List<string>();
                    // Keeps found cards that equal a requested card and belong to someone other
                    // than skipPersonID. They are grouped by owner so each owner is loaded only
                    // once.
                    foreach (var group in existingNumbers.Where(v => numbersInfo.Contains(v) && v.PersonID != skipPersonID).GroupBy(v => v.PersonID))
                    {
                        IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);
                        // If an owner fails to load, that owner's cards are skipped without a log
                        // entry.
                        if (personDbObject.Get(group.Key) == API_RETURN_CODES_CS.eOK)
                        {
                            foreach (var card in group)
                            {
                                // Only the link to the person is removed; the card record itself
                                // stays. A failed removal is logged and left out of the returned
                                // ID list.
                                API_RETURN_CODES_CS result = personDbObject.RemoveCard(card.ACECardID);
                                if (result != API_RETURN_CODES_CS.eOK)
                                {
                                    Logger?.LogWarning($"[Custom][ACE SDK] System can't remove card from person. Status: {result}.  Numbers: {card.Number}.  CODEDATA: {card.CODEDATA}.  ACEUserID: {acePersonID}");
                                    continue;
                                }
                                deleteCardIds.Add(card.ACECardID);
                            }
                        }
                    }
                    // The success result lists only the card IDs that were actually detached.
                    return ResultModel<List<string>>.SuccessModelResult(deleteCardIds);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<List<string>>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message));
            }
        }

        /// <inheritdoc />
        public async Task<ResultModel<ReassignCardsResult>> ReAssignmentCardsAsync(
            string personID,
            IList<PersonCard> currentCards,
            IList<PersonCard> oldCards,
            string acePersonID)
        {
            try
            {
                // The cards to add and to remove are the two one-sided differences under
                // PersonCardComparer. Example: old {A, B} and current {B, C} give assign {C} and
                // deassign {A}.
                var assignCards = currentCards
                .Except(oldCards, new PersonCardComparer())
                .ToList();

                var deassignCards = oldCards
                    .Except(currentCards, new PersonCardComparer())
                    .ToList();

                // Preview mode returns a result in which both lists are null.
                if (IsActivePreviewMode())
                {
                    return ResultModel<ReassignCardsResult>.SuccessModelResult(new ReassignCardsResult(null, null));
                }

                Logger?.LogInformation($"[Custom][ACE SDK] Re assignment to person. personID: {personID}.  Numbers: {string.Join(", ", currentCards.Select(n => n.CardNumber))}. ACEUserID: {acePersonID}");
                return await AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);
                    var cardInfoAdded = new List<PersonCard>();
                    var cardInfoRemoved = new List<PersonCard>();

                    // Proceeds only when the person loads and its deletion date is before the 1900
                    // threshold. Any other state falls through to the generic failure at the end.
                    if (personDbObject.Get(personID) == API_RETURN_CODES_CS.eOK && personDbObject.GetDateDeleted() < new DateTime(1900, 1, 1))
                    {
                        var cardErrorsList = new List<string>();

                        // Additions run before removals. Each card is created and then attached,
                        // and every failure is logged and collected without stopping the loop.
                        foreach (var card in assignCards)
                        {
                            IAceCards cardDbObject = ObjectBuilder.GetACECards(ae);
                            cardDbObject.CARDNO = card.CardNumber;
                            cardDbObject.CODEDATA = card.CodeDataUint.ToString();
                            cardDbObject.CODEDATA2 = card.CodeData2Uint.ToString();
                            cardDbObject.CODELEN = (short)card.CodeLength;
                            cardDbObject.CODETYPE = card.AceCardType;
                            cardDbObject.CODEVAR = card.AceCardVariation;
                            API_RETURN_CODES_CS result = cardDbObject.Add();
                            if (result != API_RETURN_CODES_CS.eOK)
                            {
                                var errorText = $"[Custom][ACE SDK] Can not create card. Status: {result}.. Number: {card.CardNumber}  CODEDATA: {card.CodeData}";
                                Logger?.LogWarning(errorText);
                                cardErrorsList.Add(errorText);
                                continue;
                            }

                            card.ACECardID = cardDbObject.GetCardId();

                            result = personDbObject.AddCard(card.ACECardID);
                            if (result != API_RETURN_CODES_CS.eOK)
                            {
                                var errorText = $"[Custom][ACE SDK] System can't add card to person. Status: {result}.  Numbers: {cardDbObject.CARDNO}.  CODEDATA: {cardDbObject.CODEDATA}. personID: {personID}";
                                Logger?.LogWarning(errorText);
                                cardErrorsList.Add(errorText);
                                continue;
                            }

                            cardInfoAdded.Add(card);
                        }

                        foreach (var card in deassignCards)
                        {
                            // Removal uses the ACECardID that the caller supplied on the old card.
                            API_RETURN_CODES_CS result = personDbObject.RemoveCard(card.ACECardID);
                            if (result != API_RETURN_CODES_CS.eOK)
                            {
                                Logger?.LogWarning($"[Custom][ACE SDK] System can't remove card from person. Status: {result}.  Numbers: {card.CardNumber}.  CODEDATA: {card.CodeData}. personID: {personID}  ACEUserID: {acePersonID}");
                                cardErrorsList.Add($"[Custom][ACE SDK] System can't remove card from person. Status: {result}.  Numbers: {card.CardNumber}.  CODEDATA: {card.CodeData}. personID: {personID}  ACEUserID: {acePersonID}");
                                continue;
                            }

                            // A mobile card is also deleted from the engine after it is detached,
                            // while a physical card only loses the link. A failed delete is
                            // recorded as an error, but the card still counts as removed.
                            cardInfoRemoved.Add(card);
                            //remove mobile cards from ACE
                            if (card.CardTypeID == (int)CardTypeEnum.Mobile)
                            {
                                IAceCards aceCard = ObjectBuilder.GetACECards(ae);
                                if (aceCard.Get(card.ACECardID) == API_RETURN_CODES_CS.eOK)
                                {
                                    result = aceCard.Delete();
                                    if (result != API_RETURN_CODES_CS.eOK)
                                    {
                                        Logger?.LogWarning($"[Custom][ACE SDK] System can't delete card. Status: {result}.  Numbers: {card.CardNumber}.  CODEDATA: {card.CodeData}. personID: {personID}  ACEUserID: {acePersonID}");
                                        cardErrorsList.Add($"[Custom][ACE SDK] System can't delete card. Status: {result}.  Numbers: {card.CardNumber}.  CODEDATA: {card.CodeData}. personID: {personID}  ACEUserID: {acePersonID}");
                                    }
                                }
                            }
                        }

                        // Any collected error makes the call a failure. The failure result still
                        // carries the added and removed cards and every error text.
                        if (!cardErrorsList.Any())
                        {
                            return ResultModel<ReassignCardsResult>.SuccessModelResult(new ReassignCardsResult(cardInfoAdded, cardInfoRemoved));
                        }

                        var resultError = ResultModel<ReassignCardsResult>.FailureModelResult("The system could not add new or delete cards to the person");
                        Logger?.LogWarning("[Custom][ACE SDK] The system could not add new or delete cards to the person: " + personID +
                            ". ");
                        resultError.Model = new ReassignCardsResult(cardInfoAdded, cardInfoRemoved);
                        resultError.Errors = cardErrorsList;
                        return resultError;
                    }

                    var errorMessage = $"[Custom][ACE SDK] Fetch data [CARDS] [ACEPersons] got bad result";
                    Logger?.LogError(errorMessage);
                    return ResultModel<ReassignCardsResult>.FailureModelResult(errorMessage);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<ReassignCardsResult>.FailureModelResult(ex.Message);
            }
        }

        /// <inheritdoc />
        public Task<ResultModel<IList<CardInfo>>> AddCardsAsync(
            IList<string> numbers,
            string acePersonID)
        {
            try
            {
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<IList<CardInfo>>.SuccessModelResult(new List<CardInfo>()));
                }

                Logger?.LogInformation("[Custom][ACE SDK] Create a cards, Numbers: " +
                                       string.Join(", ", numbers) + ". ACEUserID: " + acePersonID);
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    if (numbers == null || !numbers.Any())
                    {
                        return ResultModel<IList<CardInfo>>.SuccessModelResult(new List<CardInfo>());
                    }

                    var cardInfoList = new List<CardInfo>();

                    // Each number is used as the card number and as both code-data values. The
                    // cards are created but not attached to any person.
                    foreach (var cardNumber in numbers)
                    {
                        IAceCards cardDbObject = ObjectBuilder.GetACECards(ae);
                        cardDbObject.CARDNO = cardNumber;
                        cardDbObject.CODEDATA = cardNumber;
                        cardDbObject.CODEDATA2 = cardNumber;
                        var result = cardDbObject.Add();
                        // A failed creation is dropped without a log entry, so the returned list
                        // can be shorter than numbers while the result is still a success.
                        if (result == API_RETURN_CODES_CS.eOK)
                        {
                            cardInfoList.Add(new CardInfo
                            {
                                ACECardID = cardDbObject.GetCardId(),
                                Number = cardDbObject.CARDNO
                            });
                        }
                    }

                    return ResultModel<IList<CardInfo>>.SuccessModelResult(cardInfoList);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(
                    ResultModel<IList<CardInfo>>.FailureModelResult(ex.Message));
            }
        }

        /// <inheritdoc />
        public Task<ResultModel<IList<string>>> CheckAndDeleteDataRetentionAsync(IList<string> persons, DateTime date, string acePersonID)
        {
            try
            {
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(
                        ResultModel<IList<string>>.SuccessModelResult(new List<string>()));
                }

                Logger?.LogInformation("[Custom][ACE SDK] CheckAndDeleteDataRetention, persons: " +
                                       string.Join(", ", persons) + ". ACEUserID: " + acePersonID);

                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    if (persons == null || !persons.Any())
                    {
                        return ResultModel<IList<string>>.SuccessModelResult(new List<string>());
                    }

                    var deletedPersons = new List<string>();
                    // An ID ends up in the returned list if it was already deleted or is deleted
                    // now. Persons that fail to load for other reasons, or that are too recent,
                    // are left out.
                    foreach (var person in persons)
                    {
                        IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);
                        var result = personDbObject.Get(person);
                        // eRecordDeleted from Get counts as already gone.
                        if (API_RETURN_CODES_CS.eRecordDeleted == result)
                        {
                            deletedPersons.Add(person);
                        }

                        if (result == API_RETURN_CODES_CS.eOK)
                        {
                            // The threshold test here uses >=, so a deletion date exactly at 1900
                            // also counts as deleted.
                            if (personDbObject.GetDateDeleted() >= new DateTime(1900, 1, 1))
                            {
                                deletedPersons.Add(person);
                                continue;
                            }

                            // The person is kept if DATELASTCARD, the update time or the creation
                            // time is later than date. Example: if any one of these three falls
                            // after the cut-off, the person stays; if all three are at or before
                            // it, the person is deleted.
                            if (personDbObject.DATELASTCARD > date
                                || personDbObject.GetDateUpdated() > date
                                || personDbObject.GetDateCreated() > date)
                            {
                                // skip now
                                continue;
                            }

                            // The photo is removed before the person record is deleted. The ID is
                            // listed after these two calls whatever they return.
                            personDbObject.DeletePhoto();
                            personDbObject.Delete();

                            deletedPersons.Add(person);
                        }
                    }

                    return ResultModel<IList<string>>.SuccessModelResult(deletedPersons);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(
                    ResultModel<IList<string>>.FailureModelResult(ex.Message));
            }
        }

        /// <inheritdoc />
        public Task<ResultModel<string>> ToBlacklistAsync(PersonShort person, string reason, string acePersonID)
        {
            // Captured and assigned by the callback below, which returns it as the lockout ID.
            string lockoutID;
            try
            {
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(ResultModel<string>.SuccessModelResult("lockoutID"));
                }

                Logger?.LogInformation("[Custom][ACE SDK] To blacklist, personID: " + person.ACEPersonID + ". ACEUserID: " +
                                       acePersonID);
                lockoutID = null;

                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {

                    IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);

                    API_RETURN_CODES_CS result = personDbObject.Get(person.ACEPersonID);
                    if (personDbObject.GetDateDeleted() > new DateTime(1900, 1, 1))
                    {
                        result = API_RETURN_CODES_CS.eRecordDeleted;
                    }

                    if (result == API_RETURN_CODES_CS.eOK)
                    {
                        // When the caller already has a lockout ID, the person's current lockouts
                        // are read. If one of them is contained in the caller's ID, that ID is
                        // reused and no second lockout is added.
                        if (!string.IsNullOrEmpty(person.ACELockoutID))
                        {
                            string[] lockoutIds;
                            int lockoutIdsCount;

                            // result now holds the GetLockouts code. If a matching ID is found,
                            // this code decides success or failure below.
                            result = GetLockouts(personDbObject, out lockoutIds, out lockoutIdsCount);
                            for (int i = 0; i < lockoutIdsCount; i++)
                            {
                                if (person.ACELockoutID.Contains(lockoutIds[i]))
                                {
                                    lockoutID = person.ACELockoutID;
                                    break;
                                }
                            }

                        }

                        // Otherwise a new lockout is added with the given reason, or a fixed text
                        // when none is given. Its ID is read back from lockoutInfo after
                        // AddLockout.
                        if (string.IsNullOrEmpty(lockoutID))
                        {
                            var lockoutInfo = new ACELockoutInfo
                            {
                                Reason = string.IsNullOrEmpty(reason) ? "Reason not specified" : reason
                            };
                            result = personDbObject.AddLockout(lockoutInfo);
                            lockoutID = lockoutInfo.Id;
                        }

                        if (result != API_RETURN_CODES_CS.eOK)
                        {
                            return ResultModel<string>.FailureModelResult(errorCode: ErrorCode.CouldNotModifyLockout);
                        }

                        return ResultModel<string>.SuccessModelResult(lockoutID);
                    }

                    // A missing or soft-deleted person gives PersonNotFoundInAMS.
                    return ResultModel<string>.FailureModelResult(errorCode: ErrorCode.PersonNotFoundInAMS);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<string>.FailureModelResult(ex.Message));
            }
        }

        /// <summary>
        /// Provides a buffer of ten empty strings. size starts at 10 and is passed by ref to
        /// GetAllLockoutIds; the value it holds afterwards bounds the loop in ToBlacklistAsync.
        /// </summary>
        private static API_RETURN_CODES_CS GetLockouts(IAcePersons acePerson, out string[] lockoutIds, out int size)
        {
            lockoutIds = new string[10] { "", "", "", "", "", "", "", "", "", "" };
            size = lockoutIds.Length;
            return acePerson.GetAllLockoutIds(lockoutIds, ref size);
        }

        /// <inheritdoc />
        public async Task<ResultModel> RemoveBlacklistAsync(PersonShort person, string aceUserId, string lockoutId)
        {
            try
            {
                if (IsActivePreviewMode())
                {
                    return ResultModel.SuccessResult();
                }

                Logger.LogInformation("[Custom][ACE SDK] Remove person from blacklist {LockoutId}, personID: {PersonAcePersonId}. ACEUserID: {AceUserId}", lockoutId, person.ACEPersonID, aceUserId);
                return await AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);

                    API_RETURN_CODES_CS result = personDbObject.Get(person.ACEPersonID);
                    if (personDbObject.GetDateDeleted() > new DateTime(1900, 1, 1))
                    {
                        result = API_RETURN_CODES_CS.eRecordDeleted;
                    }

                    // The lockout is deleted only for a loaded, non-deleted person. Every path
                    // inside the callback returns success, including a missing person or a failed
                    // delete.
                    if (result == API_RETURN_CODES_CS.eOK)
                    {
                        personDbObject.DeleteLockout(lockoutId);
                    }
                    return ResultModel.SuccessResult();
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Error while removing lockout {LockoutId} from person {PersonId}", lockoutId, aceUserId);
                return ResultModel.FailureResult(errorCode: ErrorCode.ServerSideException, ex.Message);
            }
        }

        /// <inheritdoc />
        public Task<ResultModel<string>> GetPersonDateUpdateAsync(string acePersonID)
        {
            try
            {
                return AceApi.ExecuteAsync(false, (ae) =>
                {
                    using var aceQuery = ObjectBuilder.GetACEQuery(ae);
                    // The inner join with ACPERSONS means a person without that row is reported as
                    // not found.
                    API_RETURN_CODES_CS result = aceQuery.Select(@"[PERSONS].[PERSID]
            ,ISNULL([PERSONS].[DATEUPDATED] , [PERSONS].[DATECREATED]) [PERSONS_DATEUPDATED]
            ,ISNULL([ACPERSONS].[DATEUPDATED] , [ACPERSONS].[DATECREATED]) [ACPERSONS_DATEUPDATED]", "[PERSONS] inner join [ACPERSONS] on [ACPERSONS].[PERSID]=[PERSONS].[PERSID]", " [PERSONS].[PERSID] = '" + EscapeSqlValue(acePersonID) + "'");

                    if (result == API_RETURN_CODES_CS.eOK)
                    {
                        if (aceQuery.FetchNextRow())
                        {
                            IDictionary<string, string> rowData = GetRowData(aceQuery);
                            // The identifier is the two update stamps, each falling back to the
                            // creation time, concatenated as text. An update to either row changes
                            // it.
                            return ResultModel<string>.SuccessModelResult(rowData["PERSONS_DATEUPDATED"] + rowData["ACPERSONS_DATEUPDATED"]);
                        }

                        // The query succeeded but returned no row: PersonNotFound, which is
                        // distinct from the ServerSideException for a failed query.
                        return ResultModel<string>.FailureModelResult(errorCode: ErrorCode.PersonNotFound);
                    }

                    var errorMessage = $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]";
                    Logger?.LogError(errorMessage);
                    return ResultModel<string>.FailureModelResult(errorCode: ErrorCode.ServerSideException, errorMessage);
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<string>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message));
            }
        }

        public Task<ResultModel<CardInfo>> CreateCardMobile(string acePersonID, string aceUserID)
        {
            try
            {

                // Preview mode returns random GUIDs as the card ID and the code data.
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(
                        ResultModel<CardInfo>.SuccessModelResult(new CardInfo
                        {
                            ACECardID = Guid.NewGuid().ToString(),
                            CODEDATA = Guid.NewGuid().ToString(),
                        }));
                }

                Logger?.LogInformation("[Custom][ACE SDK] Create mobile-card for person " + acePersonID + ". ACEUserID: " + aceUserID);


                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    // Licence and quota are checked before the person is loaded, so a full quota
                    // fails even for an unknown person.
                    ResultModel license = LicenseMobileCanCreateNewVerification(ae);

                    if (license.ResultCode != ResultCode.OK)
                    {
                        return ResultModel<CardInfo>.FailureModelResult(license.ErrorCode, license.Errors);
                    }

                    IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);

                    // GetErrorCode maps eRecordDeleted to PersonDeletedInAMS and any other failing
                    // code to ServerSideException.
                    API_RETURN_CODES_CS result = personDbObject.Get(acePersonID);
                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        var message = $"[ACE SDK] Fetch data [ACEPersons] got the result [{result}]";
                        Logger?.LogError(message);
                        return ResultModel<CardInfo>.FailureModelResult(GetErrorCode(result), message);
                    }

                    string cardID = "";
                    // The engine creates the card for the person and returns its ID through
                    // cardID.
                    result = personDbObject.AutoCreateMobileCard(personDbObject.GetPersonId(), ref cardID);
                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        var message = $"[ACE SDK] Fetch data [AutoCreateMobileCard] got the result [{result}]";
                        Logger?.LogError(message);
                        return ResultModel<CardInfo>.FailureModelResult(GetErrorCode(result), message);
                    }

                    // Reads the new card back through GetCards, filtered by its ID. First throws
                    // InvalidOperationException if the card is not among active, non-deleted
                    // cards. CardTypeID is set to 1 whatever value was read.
                    var card = GetCards(ae, null, 0, 10, cardID).Model.First();
                    return ResultModel<CardInfo>.SuccessModelResult(new CardInfo
                    {
                        ACECardID = cardID,
                        PersonID = acePersonID,
                        Number = card.Number,
                        CODEDATA = card.CODEDATA,
                        CODEDATA2 = card.CODEDATA2,
                        CardTypeID = 1
                    });
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(
                    ResultModel<CardInfo>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message));
            }
        }

        public Task<ResultModel> RemoveCardMobile(string aceCardID)
        {
            try
            {

                if (IsActivePreviewMode())
                {
                    return Task.FromResult(
                        ResultModel.SuccessResult());
                }
                Logger?.LogInformation("[Custom][ACE SDK] Remove mobile-card for person. Reason: couldn't create a card on MobileAccess side");
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    IAceCards aceCard = ObjectBuilder.GetACECards(ae);
                    // A card that cannot be loaded is treated as already gone. The result is
                    // success in every case, and Delete's code is not read.
                    if (aceCard.Get(aceCardID) == API_RETURN_CODES_CS.eOK)
                    {
                        aceCard.Delete();
                    }

                    return ResultModel.SuccessResult();
                });
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel.FailureResult(errorCode: ErrorCode.ServerSideException, ex.Message));
            }
        }

        /// <summary>
        /// Turns the current row into a map from upper-cased column name to text, with SQL null
        /// stored as null. Every column needs a name or alias, otherwise AceSDKException is thrown.
        /// Two columns with the same name make Dictionary.Add throw. A column whose value cannot be
        /// read is logged and left out, so indexing that key later throws KeyNotFoundException.
        /// </summary>
        private IDictionary<string, string> GetRowData(IAceQuery aceQuery)
        {
            var rowData = new Dictionary<string, string>();

            for (int i = 0; i < aceQuery.GetNumColumns(); i++)
            {
                var columnValue = new ACEColumnValue();
                var columnDescr = new ACEColumnDescription();

                var result = aceQuery.GetRowData(i, columnValue);
                aceQuery.GetRowDescription(i, columnDescr);

                if (string.IsNullOrEmpty(columnDescr.columnName))
                {
                    throw new AceSDKException(
                        "[ACE SDK] Invalid request to ACEQuery. Specifies names for all columns", result);
                }

                if (result == API_RETURN_CODES_CS.eOK)
                {
                    if (!columnValue.isNull)
                    {
                        rowData.Add(columnDescr.columnName.ToUpper(), columnValue.value);
                    }
                    else
                    {
                        rowData.Add(columnDescr.columnName.ToUpper(), null);
                    }
                }
                else
                {
                    Logger?.LogError(
                        "[ACE SDK] Fetch value-data in column [{Column}] got the result [{ReturnValue}]", i, result);
                }
            }

            return rowData;
        }

        public Task<ResultModel> DeletePersonAsync(string acePersonID, string aceUserID)
        {
            try
            {
                if (IsActivePreviewMode())
                {
                    return Task.FromResult(
                        ResultModel.SuccessResult());
                }

                Logger?.LogInformation("[Custom][ACE SDK] Delete person. acePersonID: " + acePersonID + ". ACEUserID: " +
                       aceUserID);

                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    IAcePersons personDbObject = ObjectBuilder.GetACEPersons(ae);
                    var result = personDbObject.Get(acePersonID);
                    // Deleting is idempotent: eRecordDeleted counts as success. For a loaded
                    // person, all cards are detached before the record is deleted, and the codes
                    // of these two calls are not read. Placing the default label before the last
                    // case does not change which case matches.
                    switch (result)
                    {
                        case API_RETURN_CODES_CS.eOK:
                            {
                                personDbObject.RemoveAllCards();
                                personDbObject.Delete();
                                return ResultModel.SuccessResult();
                            }

                        default:
                            string errorMessage = $"[ACE SDK] Fetch data [ACEPersons] got the result [{result}]";
                            Logger?.LogError(errorMessage);
                            return ResultModel.FailureResult(errorCode: ErrorCode.ServerSideException, errorMessage);
                        case API_RETURN_CODES_CS.eRecordDeleted:
                            return ResultModel.SuccessResult();
                    }
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel.FailureResult(errorCode: ErrorCode.ServerSideException, ex.Message));
            }
        }

        /// <summary>
        /// Reads the IsActivePreviewMode claim of the current HTTP user through a fresh scope; only
        /// the value "1" turns preview on. A missing scope factory, HTTP context or claim, or any
        /// exception while resolving services, all mean off.
        /// </summary>
        private bool IsActivePreviewMode()
        {
            if (ScopeFactory == null) { return false; }
            try
            {
                using var scope = ScopeFactory.CreateScope();
                var httpContextAccessor = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>();
                return httpContextAccessor.HttpContext?.User?.Claims
                    .FirstOrDefault(f => f.Type == "IsActivePreviewMode")?.Value == "1";
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only eRecordDeleted is told apart; every other code becomes ServerSideException.
        /// </summary>
        private ErrorCode GetErrorCode(API_RETURN_CODES_CS returnCode)
        {
            if (returnCode == API_RETURN_CODES_CS.eRecordDeleted)
            {
                return ErrorCode.PersonDeletedInAMS;
            }

            return ErrorCode.ServerSideException;
        }

        /// <inheritdoc />
        public async Task<ResultModel<IList<PersonClass>>> GetPersClassesAsync()
        {
            Logger?.LogDebug("Load person classes from ACE");
            try
            {
                return await AceApi.ExecuteAsync(false, (ae) =>
                {
                    var persClasses = new List<PersonClass>();
                    using var aceQuery = ObjectBuilder.GetACEQuery(ae);

                    // Only non-deleted classes are read. PROFILEISLOCKED equal to the text "1"
                    // sets HasLockedAccessProfile, which SavePersonAsync uses to keep
                    // authorizations unchanged.
                    API_RETURN_CODES_CS result = aceQuery.Select("[PERSCLASSID], [PERSCLASSTYPE], [DISPLAYTEXT], [DISPLAYTEXTCUSTOMER], [ORDERNO], [PROFILEISLOCKED]", "[PERSCLASSES]", "[DATEDELETED] IS NULL");

                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        Logger?.LogError("[ACE SDK] Fetch data [PERSCLASSES] got the result [{ReturnCode}]", result);
                        return ResultModel<IList<PersonClass>>.FailureModelResult();
                    }

                    while (aceQuery.FetchNextRow())
                    {
                        var pers = new PersonClass
                        {
                            PersClassID = aceQuery.GetRowStringData(0),
                            PersClassType = aceQuery.GetRowStringData(1),
                            DisplayText = aceQuery.GetRowStringData(2),
                            DisplayTextCustomer = aceQuery.GetRowStringData(3),
                            OrderNO = aceQuery.GetRowIntData(4),
                            HasLockedAccessProfile = aceQuery.GetRowStringData(5) == "1"
                        };
                        persClasses.Add(pers);
                    }

                    return ResultModel<IList<PersonClass>>.SuccessModelResult(persClasses);
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, "Error while loading person classes");
                return ResultModel<IList<PersonClass>>.FailureModelResult(ex.Message);
            }
        }

        /// <inheritdoc />
        public async Task<ResultModel<List<AceAuthorization>>> GetAuthorizationsAsync()
        {
            Logger?.LogDebug("Load authorizations from ACE");
            try
            {
                return await AceApi.ExecuteAsync(false, (ae) =>
                {
                    var authorization = new List<AceAuthorization>();
                    using var aceQuery = ObjectBuilder.GetACEQuery(ae);

                    // There is no where clause, so every authorization row is returned, deleted or
                    // not.
                    API_RETURN_CODES_CS result = aceQuery.Select(@"[AUTHID], [SHORTNAME], [NAME],CONVERT(VARCHAR, ISNULL([DATEUPDATED], [DATECREATED]), 127) [DATEUPDATED]", @"[AUTHORIZATIONS]");

                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        Logger?.LogError("[ACE SDK] Fetch data [AUTHORIZATIONS] got the result [{ReturnCode}]", result);
                        return ResultModel<List<AceAuthorization>>.FailureModelResult();
                    }

                    while (aceQuery.FetchNextRow())
                    {
                        // Same UTC-to-local parse as for companies.
                        DateTime lastUpdated = DateTime.Parse(aceQuery.GetRowStringData(3), null, System.Globalization.DateTimeStyles.AssumeUniversal);
                        AceAuthorization auth = new()
                        {
                            AuthorizationID = aceQuery.GetRowStringData(0),
                            Name = aceQuery.GetRowStringData(1),
                            Description = aceQuery.GetRowStringData(2),
                            LastUpdated = lastUpdated
                        };
                        authorization.Add(auth);
                    }

                    return ResultModel<List<AceAuthorization>>.SuccessModelResult(authorization);
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, "Error while loading authorizations");
                return ResultModel<List<AceAuthorization>>.FailureModelResult(ex.Message);
            }
        }


        /// <inheritdoc />
        public async Task<ResultModel<List<string>>> GetChangedPersonIdsAsync(DateTime lastSyncTime)
        {
            Logger?.LogDebug("Load changed persons from ACE");
            try
            {
                return await AceApi.ExecuteAsync(false, (ae) =>
                {
                    // lastSyncTime is formatted as text to the millisecond and placed straight
                    // into the query; its Kind is not looked at.
                    string lastSynchronizationTimeFormatted = lastSyncTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    using IAceQuery aceQuery = ObjectBuilder.GetACEQuery(ae);

                    // A person of class E or G counts as changed if the person, its ACPERSONS row,
                    // any of its cards or its photo was updated, or created when never updated, at
                    // or after lastSyncTime. The left joins to CARDS and PHOTOS can repeat a
                    // person, which DISTINCT collapses. Results are sorted by PERSID.
                    API_RETURN_CODES_CS result = aceQuery.Select(
                        @"DISTINCT [PERSONS].[PERSID]",
                        @"[PERSONS]
                        INNER JOIN [ACPERSONS] ON [ACPERSONS].[PERSID] = [PERSONS].[PERSID]
                        LEFT JOIN [CARDS] ON [CARDS].[PERSID] = [PERSONS].[PERSID] 
                        LEFT JOIN [PHOTOS] ON [PHOTOS].[PERSID] = [PERSONS].[PERSID]",
                        $@"([PERSONS].[PERSCLASS] = 'E' OR [PERSONS].[PERSCLASS] = 'G') AND (
                            ISNULL([PERSONS].[DATEUPDATED], [PERSONS].[DATECREATED]) >= '{lastSynchronizationTimeFormatted}' OR
                            ISNULL([ACPERSONS].[DATEUPDATED], [ACPERSONS].[DATECREATED]) >= '{lastSynchronizationTimeFormatted}' OR
                            ISNULL([CARDS].[DATEUPDATED], [CARDS].[DATECREATED]) >= '{lastSynchronizationTimeFormatted}' OR
                            ISNULL([PHOTOS].[DATEUPDATED], [PHOTOS].[DATECREATED]) >= '{lastSynchronizationTimeFormatted}'
                        )",
                        @"[PERSONS].[PERSID]");

                    if (result != API_RETURN_CODES_CS.eOK)
                    {
                        Logger?.LogError("[ACE SDK] Fetch data [PERSONS] got the result [{ReturnCode}]", result);
                        return ResultModel<List<string>>.FailureModelResult(errorCode: ErrorCode.ServerSideException, $"[ACE SDK] Fetch data [PERSONS] got the result [{result}]");
                    }

                    // ToList drains the lazy reader while the query is still open.
                    var aceObjList = GetListOfIds(aceQuery).ToList();
                    Logger?.LogDebug("Found {NumberOfPerson} persons to synchronize", aceObjList.Count);
                    return ResultModel<List<string>>.SuccessModelResult(aceObjList);
                });
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, "Failed loading changed person identifiers");
                return ResultModel<List<string>>.FailureModelResult(errorCode: ErrorCode.ServerSideException, ex.Message);
            }
        }

        /// <summary>
        /// Yields column 0 of each remaining row. It is lazy, so the caller must enumerate it
        /// before the query is disposed.
        /// </summary>
        private static IEnumerable<string> GetListOfIds(IAceQuery aceQuery)
        {
            while (aceQuery.FetchNextRow())
            {
                var columnValue = new ACEColumnValue();
                aceQuery.GetRowData(0, columnValue);
                yield return columnValue.value;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null stays
        /// null. Example: O'Neil becomes O''Neil. Nothing else is changed, so like wildcards such
        /// as % and _ pass through as written.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value?.Replace("'", "''");
        }

        #region IDispose

        /// <summary>
        /// Set after the first dispose, so later calls do nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Releases AceApi once, and only when called through Dispose. Any exception from it is
        /// swallowed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (AceApi != null)
                    {
                        try
                        {
                            AceApi.Dispose();
                        }
                        catch { }
                    }
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // No finalizer is declared in this class, so this matters only for a subclass that
            // adds one.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
