/*
 * Imports visitor records from the ACE access-engine SDK and assigns cards to them. ImportFromAce
 * loads a visitor by ID and treats a set deletion date as not found. It then maps the SDK fields,
 * plus the linked company, attendant, host, photo and first active lockout, into an AceVisitor.
 * AssignCards loads a live visitor, fetches the requested cards in batches of ten, attaches free
 * ones and detaches leftover old cards, deleting temporary ones. It then adjusts the arrival and
 * departure dates, using ValidityTimeOfCards to derive a departure time. ImportFromAce and
 * AssignCards each open their own access engine and dispose it on return, so SDK objects obtained
 * from it stay inside that block.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AccessControl;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Cards;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Companies;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.CustomApps;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.EmailTemplates;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.General;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.IntegrationProfile;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Localization;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Notifications;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Privileges;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Profiles;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Helpers;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using MimeKit;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class AceService : IAceService, IDisposable
    {
        #region Import from ACE
        /// <summary>
        /// Succeeds only when the SDK Get returns OK and the visitor has no deletion date after
        /// 1900-01-01; any other outcome returns a failure carrying VisitorHasBeenDeleted.
        /// </summary>
        public ResultModel<AceVisitor> ImportFromAce(string aceVisitorID)
        {
            // The company, person and query objects created below all come from this engine, so
            // none of them may be kept after the method returns.
            using (var ae = ObjectBuilder.GetAccessEngine())
            {
                var visitor = ObjectBuilder.GetACEVisitors(ae);
                var getStatus = visitor.Get(aceVisitorID);

                // A deletion date after 1900-01-01 marks a soft-deleted visitor; overriding the
                // status sends it down the not-found branch even though Get itself returned OK.
                if (visitor.GetDateDeleted() > new DateTime(1900, 1, 1))
                {
                    getStatus = API_RETURN_CODES_CS.RETCODE_OBJECT_NOT_FOUND;
                }

                if (getStatus == API_RETURN_CODES_CS.RETCODE_OK)
                {
                    // The SDK reports an unset date with a year of 0 or 1, so the year > 1 test
                    // maps such a date of birth to null rather than building a DateTime from it.
                    AceVisitor aceVisitor = new AceVisitor
                    {
                        ACEPersonID = visitor.GetPersonId(),
                        ACEVisitorID = aceVisitorID,
                        LastName = visitor.LASTNAME,
                        FirstName = visitor.FIRSTNAME,
                        Patronymic = visitor.ADDITIONALLASTNAME,
                        PhoneMobile = visitor.PHONEPRIVATE,
                        Email = visitor.EMAIL,
                        DateOfBirth = visitor.DATEOFBIRTH.m_iYear > 1 ?
                            new DateTime((int)visitor.DATEOFBIRTH.m_iYear, (int)visitor.DATEOFBIRTH.m_iMonth, (int)visitor.DATEOFBIRTH.m_iDay) : (DateTime?)null,

                        ExtendedDoorOpeningTimes = visitor.EXTOPENTIME.Value(),

                        CarLicenceNumber = visitor.NUMBERPLATE,
                        City = visitor.CITY,
                        Country = visitor.COUNTRY,
                        Location = visitor.LOCATION,
                        Nationality = visitor.NATIONALITY,
                        Title = visitor.GRADE,
                        ZipCode = visitor.ZIPCODE,
                        StreetHouseNo = visitor.STREETHOUSENO,
                        Notes = visitor.ACTIVITY,
                        DocumentNumber = visitor.PASSPORTNO,
                        Reason = visitor.REASON
                    };

                    // An unknown sex leaves GenderID unset; every other value that is not male is
                    // mapped to Female.
                    if (visitor.SEX != ACESexT.SEX_UNKNOWN)
                    {
                        aceVisitor.GenderID = visitor.SEX == ACESexT.SEX_MALE ? (int)Genders.Male : (int)Genders.Female;
                    }

                    // The company name is resolved only for a non-empty COMPANYID, and a failed
                    // lookup silently leaves CompanyName unset.
                    if (!string.IsNullOrEmpty(visitor.COMPANYID))
                    {
                        var company = ObjectBuilder.GetACECompanies(ae);
                        if (company.Get(visitor.COMPANYID) == API_RETURN_CODES_CS.RETCODE_OK)
                        {                            
                            aceVisitor.CompanyName = company.NAME;
                        }
                    }

                    // Only the four listed document kinds set DocumentTypeID; any other value
                    // leaves it unset. Only OTHER carries a free-text name, with a null IDENTPAPER
                    // stored as an empty string.
                    if (visitor.IDENTIFIEDBY != ACEVisitorDocType_t.NONE)
                    {
                        switch (visitor.IDENTIFIEDBY)
                        {
                            case ACEVisitorDocType_t.PASSPORT:
                                {
                                    aceVisitor.DocumentTypeID = (int)VisitDocuments.Passport;
                                    break;
                                }
                            case ACEVisitorDocType_t.ID_CARD:
                                {
                                    aceVisitor.DocumentTypeID = (int)VisitDocuments.IDCard;
                                    break;
                                }
                            case ACEVisitorDocType_t.FOREIGNER:
                                {
                                    aceVisitor.DocumentTypeID = (int)VisitDocuments.ForeignerPassport;
                                    break;
                                }
                            case ACEVisitorDocType_t.OTHER:
                                {
                                    aceVisitor.DocumentTypeID = (int)VisitDocuments.Other;
                                    aceVisitor.DocumentOtherName = visitor.IDENTPAPER ?? "";
                                    break;
                                }
                        }
                    }

                    // The same year > 1 rule as the date of birth applies: an unset expiry leaves
                    // DocumentDateOfExpiry unset.
                    if (visitor.IDVALIDUNTIL.m_iYear > 1)
                    {
                        aceVisitor.DocumentDateOfExpiry = new DateTime((int)visitor.IDVALIDUNTIL.m_iYear, (int)visitor.IDVALIDUNTIL.m_iMonth, (int)visitor.IDVALIDUNTIL.m_iDay);
                    }

                    // The attendant ID is copied only after the person record loads, so an ID that
                    // cannot be resolved is dropped along with the names.
                    if (!string.IsNullOrEmpty(visitor.ATTENDANTID))
                    {
                        var attendantPerson = ObjectBuilder.GetACEPersons(ae);
                        if (attendantPerson.Get(visitor.ATTENDANTID) == API_RETURN_CODES_CS.RETCODE_OK)
                        {
                            aceVisitor.ACEAttendantPersonID = visitor.ATTENDANTID;
                            aceVisitor.AttendantFirstName = attendantPerson.FIRSTNAME;
                            aceVisitor.AttendantLastName = attendantPerson.LASTNAME;
                        }
                    }

                    // As with the attendant, the host ID, names and email are filled only when the
                    // host person loads; otherwise all four stay unset.
                    if (!string.IsNullOrEmpty(visitor.VISITEDPID))
                    {
                        var hostPerson = ObjectBuilder.GetACEPersons(ae);
                        if (hostPerson.Get(visitor.VISITEDPID) == API_RETURN_CODES_CS.RETCODE_OK)
                        {
                            aceVisitor.ACEHostPersonID = visitor.VISITEDPID;
                            aceVisitor.HostFirstName = hostPerson.FIRSTNAME;
                            aceVisitor.HostLastName = hostPerson.LASTNAME;
                            aceVisitor.HostEmail = hostPerson.EMAIL;
                        }
                    }

                    // The photo is read in two steps: the size query sizes the buffer, then
                    // GetPhoto fills it. A size of 0 means no photo, and Photo stays unset.
                    var photoSize = 0;
                    visitor.GetPhotoSize(ref photoSize);
                    if (photoSize > 0)
                    {
                        byte[] photoBuffor = new byte[photoSize];
                        visitor.GetPhoto(photoBuffor, ref photoSize);
                        aceVisitor.Photo = photoBuffor;
                    }

                    // The LOCKOUTS table is queried only when GetLockouts succeeds and reports at
                    // least one lockout ID for this visitor.
                    if (GetLockouts(visitor, out var lockIDs, out var count) == API_RETURN_CODES_CS.RETCODE_OK && count > 0)
                    {
                        using (var query = ObjectBuilder.GetACEQuery(ae))
                        {
                            // Keeps only the visitor's lockouts active on today's server date,
                            // where a null bound is open-ended. For example, null/null is
                            // permanent, and from yesterday with a null until also matches. IDs
                            // are embedded as quoted literals with single quotes doubled. Rows are
                            // ordered by LOCKEDUNTIL ascending, then newest DATECREATED first.
                            var result = query.Select(@$"[LOCKID]
                                              ,[PERSID]
                                              ,[LOCKEDFROM]
                                              ,[LOCKEDUNTIL]
                                              ,[CAUSEOFLOCK]
                                              ,[DATECREATED]
                                              ,[DATEUPDATED]
                                              ,[REVISER]
                                              ,[DOMAIN]
                                              ,[SUBDOMAIN]
                                              ,[LOCKTYPEID]
                                              ,[DAR]
                                              ,[RELEASEDATE] ",
                              "[LOCKOUTS]",
                              $@"[LOCKID] in ('{string.Join("','", lockIDs.Select(id => id?.Replace("'", "''")))}') and (([LOCKEDFROM] is null and [LOCKEDUNTIL] is null)
                                          or([LOCKEDFROM] <= Convert(date, getdate())  and[LOCKEDUNTIL] >= Convert(date, getdate()) )
                                          or([LOCKEDFROM] is null and[LOCKEDUNTIL] >= Convert(date, getdate())   )
                                          or([LOCKEDFROM] <= Convert(date, getdate())  and[LOCKEDUNTIL] is null  ))",
                              "[LOCKEDUNTIL],[DATECREATED] desc");

                            if (result == API_RETURN_CODES_CS.RETCODE_OK)
                            {
                                // Only the first row with a non-empty LOCKID is used: every path
                                // inside that branch ends in break, so later rows are never read.
                                while (query.FetchNextRow())
                                {
                                    var row = GetRowData(query);

                                    if (!string.IsNullOrEmpty(row["LOCKID"]))
                                    {
                                        aceVisitor.IsBlacklist = true;
                                        aceVisitor.ACELockoutID = row["LOCKID"];
                                        aceVisitor.BlacklistReason = row["CAUSEOFLOCK"];
                                        // BlacklistedBy first holds the raw REVISER value. If it
                                        // is empty, or the user lookup fails, the loop stops and
                                        // that raw value stays in place.
                                        aceVisitor.BlacklistedBy = row["REVISER"];
                                        if (string.IsNullOrEmpty(aceVisitor.BlacklistedBy))
                                        {
                                            break;
                                        }

                                        var user = GetUser(aceVisitor.BlacklistedBy, ae);
                                        if (user.ResultCode != ResultCode.Success) break;

                                        // On a successful lookup the reviser is replaced by the
                                        // user's first and last name, trimmed so that a missing
                                        // part leaves no stray space.
                                        aceVisitor.BlacklistedBy = $"{user?.Model.FirstName} {user?.Model.LastName}".Trim();
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    return ResultModel<AceVisitor>.SuccessModelResult(aceVisitor, ErrorCode.NoError);
                }
                else
                {
                    // The default message carries the raw SDK status, so any failure other than
                    // not-found can still be told apart in the log.
                    var msg = $"[ACE SDK] Fetch data [PERSONS] got the result [{getStatus}]";
                    var isNotFound = false;
                    if (getStatus == API_RETURN_CODES_CS.RETCODE_OBJECT_NOT_FOUND)
                    {
                        msg = "The visitor has been deleted";
                        isNotFound = true;
                    }
                    Logger?.LogError(msg);
                    // Every failure here uses ErrorCode.VisitorHasBeenDeleted; callers must read
                    // IsNotFound to tell a deleted or missing visitor from other SDK errors.
                    var failure = ResultModel<AceVisitor>.FailureModelResult(ErrorCode.VisitorHasBeenDeleted);
                    failure.IsNotFound = isNotFound;
                    return failure;
                }
            }
        }
        #endregion

        #region Cards
        /// <summary>
        /// Attaches the requested cards in numbers to the ACE visitor and detaches old cards not
        /// kept. Returns the cards now considered assigned, or a failure when the visitor cannot be
        /// loaded or no new card could be attached.
        /// </summary>
        public ResultModel<IList<CardInfo>> AssignCards(string visitorID, IList<VisitCard> numbers, string acePersonID, List<string> oldCodeDatas, IList<VisitCard> oldCards, ConfigurationSystemByGroup defaultVisitDuration)
        {
            // Old cards whose CodeData appears in oldCodeDatas are dropped from the removal
            // candidates, so the unregister step never touches them. Reassigning builds a new
            // list, so the Remove calls below do not change the caller's list.
            oldCards = oldCards.Where(r => !oldCodeDatas.Contains(r.CodeData)).ToList();
            using (var ae = ObjectBuilder.GetAccessEngine())
            {
                var visitor = ObjectBuilder.GetACEVisitors(ae);
                List<CardInfo> assignedCards = new List<CardInfo>();
                bool hasError = false;
                // Proceeds only for a visitor that loads and has no deletion date, the reverse of
                // the check in ImportFromAce.
                if (visitor.Get(visitorID) == API_RETURN_CODES_CS.RETCODE_OK && visitor.GetDateDeleted() < new DateTime(1900, 1, 1))
                {
                    // get all cards info.
                    var fetchedNumber = new List<CardInfo>();
                    // Cards are fetched ten at a time. For example, 23 numbers run i = 0, 1, 2 and
                    // fetch 10, 10 and 3. A failing batch returns before any card is changed.
                    for (int i = 0; i * 10 < numbers.Count; i++)
                    {
                        var result = GetCards(ae, numbers.Skip(i * 10).Take(10).ToList(), 0, 10, false, null, null);
                        if ((int)result.ResultCode == (int)ResultCode.Failure)
                        {
                            return ResultModel<IList<CardInfo>>.FailureModelResult(result.ErrorCode, result.Errors, false);
                        }

                        fetchedNumber.AddRange(result.Model);
                    }

                    var trimNumbers = numbers.Select(n => new CardInfo { CODEDATA = n.CodeData, CODEDATA2 = n.CodeData2, Number = n.CardNumber, CardTypeID = n.CardTypeID }).ToList();
                    // List.Contains uses CardInfo's equality, so which of CODEDATA, CODEDATA2,
                    // Number and CardTypeID decide a match depends on how CardInfo compares.
                    foreach (var card in fetchedNumber.Where(v => trimNumbers.Contains(v)))
                    {
                        // A card without a PersonID is free. When its CODEDATA is not an old one,
                        // it is attached. On success ACEVisitorID is set, so the check further
                        // down records it as assigned.
                        if (card.PersonID == null)
                        {
                            if (!oldCodeDatas.Contains(card.CODEDATA))
                            {
                                var status = visitor.AddCard(card.ACECardID);
                                if (status == API_RETURN_CODES_CS.RETCODE_OK)
                                {
                                    card.ACEVisitorID = visitorID;
                                }
                                else
                                {
                                    hasError = true;
                                    Logger.LogWarning($"[Custom][ACE SDK] System can't add card to visitor. Status: {status}.  Numbers: {card.Number}.  CODEDATA: {card.CODEDATA}. visitorID: {visitorID}  ACEUserID: {acePersonID}");
                                }
                            }
                            else
                            {
                                // A free card whose code data is in oldCodeDatas is counted as
                                // assigned and kept off the removal list without calling AddCard,
                                // and only a warning is logged.
                                assignedCards.Add(card);
                                oldCards.Remove(oldCards.FirstOrDefault(cc => cc.ACECardID == card.ACECardID));
                                Logger.LogWarning($"[Custom][ACE SDK] The card was deleted through a third party system. Number: {card.Number}  CODEDATA: {card.CODEDATA}  ");
                            }
                        }

                        // Cards already on this visitor, or just attached above, are recorded and
                        // taken out of oldCards so the unregister step leaves them alone.
                        if (card.ACEVisitorID == visitorID)
                        {
                            assignedCards.Add(card);
                            oldCards.Remove(oldCards.FirstOrDefault(cc => cc.ACECardID == card.ACECardID));
                        }
                    }

                    // Unregister old card from visitor
                    if (oldCards.Any())
                    {
                        // Iterates a copy of oldCards. A failed RemoveCard is only logged, and a
                        // temporary card is still deleted from the ACE card store whenever it can
                        // be loaded.
                        oldCards.ToList().ForEach(cc =>
                        {
                            var status = visitor.RemoveCard(cc.ACECardID);
                            if (status != API_RETURN_CODES_CS.RETCODE_OK)
                            {
                                Logger.LogWarning($"[Custom][ACE SDK] System can't remove card from visitor. Status: {status}.  Numbers: {cc.CardNumber}.  CODEDATA: {cc.CodeData}. visitorID: {visitorID}  ACEUserID: {acePersonID}");
                            }

                            if (cc.CardTypeID == (int)CardType.Temporary)
                            {
                                var cardDB = ObjectBuilder.GetACECards(ae);
                                var getCardResult = cardDB.Get(cc.ACECardID);
                                if (getCardResult == API_RETURN_CODES_CS.RETCODE_OK)
                                {
                                    cardDB.Delete();
                                }
                            }
                        });
                    }

                    // reset dateDeparture.
                    if (assignedCards.Where(cc => !oldCodeDatas.Contains(cc.CODEDATA)).Any() && visitor.DEPARTDATE > new DateTime(1900, 1, 1))
                    {
                        // Departure is cleared only when at least one assigned card is new,
                        // meaning its CODEDATA is not an old one, and a departure was set.
                        // Resetting it to default(DateTime) reopens the visit.
                        visitor.DEPARTDATE = default(DateTime);
                        visitor.Update();
                    }

                    /// Set dateArrived
                    if (visitor.ARRIVALDATE < new DateTime(1900, 1, 1) && assignedCards.Any())
                    {
                        // Arrival is stamped only on a visitor that has never arrived and now
                        // holds cards. A null start configuration makes ValidityTimeOfCards fall
                        // back to the default duration in hours.
                        visitor.ARRIVALDATE = DateTime.Now;
                        ValidityTimeOfCards(visitor, null, defaultVisitDuration);
                        visitor.Update();
                    }

                    // A failure is returned if any AddCard failed, or if cards were requested but
                    // none ended up assigned. Removals and date updates made above are not undone.
                    if (hasError || (numbers.Count > 0 && assignedCards.Count == 0))
                    {
                        var result = ResultModel<IList<CardInfo>>.FailureModelResult(ErrorCode.GeneralException, "The system could not add new cards to the visitor");
                        Logger?.LogWarning("[Custom][ACE SDK]  The system could not add new cards to the visitor: " + visitorID + ". ");
                    
                        return result;
                    }

                    return ResultModel<IList<CardInfo>>.SuccessModelResult(assignedCards, ErrorCode.NoError);
                }
                else
                {
                    // Reached when the visitor cannot be loaded or has a deletion date; no card is
                    // touched in this case.
                    var msg = $"[Custom][ACE SDK] Fetch data [CARDS] [ACEVisitors] got bad result";
                    Logger?.LogError(msg);
                    return ResultModel<IList<CardInfo>>.FailureModelResult(ErrorCode.GeneralException, msg);
                }
            }
        }
        #endregion

        /// <summary>
        /// Validity Time Of Cards
        /// </summary>
        /// <param name="visitor"></param>
        public void ValidityTimeOfCards(IACEVisitors visitor, ConfigurationSystemByGroup startConfiguration, ConfigurationSystemByGroup defaultVisitDuration) 
        {
            // The visit starts at the recorded arrival when one is set, otherwise at the current
            // local time.
            var startDate = visitor.ARRIVALDATE > DateTime.MinValue ? visitor.ARRIVALDATE : DateTime.Now;
            // A departure later than the start is kept as is; only a missing or earlier one is
            // recalculated.
            if (visitor.DEPARTDATE <= startDate)
            {
                // The configuration code picks the unit for its Value, for example
                // VISIT_DURATION_BY_DAY with "2" and a 10:00 Monday start gives 10:00 Wednesday.
                // double.Parse uses the current culture and throws on a non-numeric value.
                switch (startConfiguration?.Code)
                {
                    case Parameters.VISIT_DURATION_BY_DAY:
                        visitor.DEPARTDATE = startDate.AddDays(double.Parse(startConfiguration.Value));
                        break;
                    case Parameters.VISIT_DURATION_BY_HOUR:
                        visitor.DEPARTDATE = startDate.AddHours(double.Parse(startConfiguration.Value));
                        break;
                    case Parameters.VISIT_DURATION_BY_MINUTE:
                        visitor.DEPARTDATE = startDate.AddMinutes(double.Parse(startConfiguration.Value));
                        break;
                    default:
                        // A null startConfiguration, or any other code, falls back to
                        // defaultVisitDuration read as hours, which must then be non-null and
                        // numeric.
                        visitor.DEPARTDATE = startDate.AddHours(double.Parse(defaultVisitDuration.Value));
                        break;
                }
            }
        }

    }
}
