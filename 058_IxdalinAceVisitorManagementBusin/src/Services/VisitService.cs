/*
 * Reads visits and visitors through the EF Core context and soft-deletes visits, returning every
 * outcome as a ResultModel. Each method catches any exception, logs it and returns a
 * GeneralException failure carrying the message. GetAsync and GetVisitorAceIdAsync report a miss
 * as a success result with IsNotFound set, so callers must check that flag as well as success.
 * Visits hidden by a deletion flag or by an applied retention policy are excluded by some queries
 * here but not all, so each method's filter decides what it returns.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// Ordered list of export columns; entries built with two arguments pair a field name with
        /// a second key, while Status, AuthFrom, AuthUntil and CardNumbers are built from the name
        /// alone.
        /// </summary>
        private readonly ExportField[] _exportFields = new ExportField[]
        {
            new ExportField("Status"),
            new ExportField("VisitorId","PersonalDataVisitorId"),
            new ExportField("Title","PersonalDataTitle"),
            new ExportField("FirstName","PersonalDataFirstName"),
            new ExportField("LastName","PersonalDataLastName"),
            new ExportField("PatronymicName", "PersonalDataPatronymic"),
            new ExportField("Gender", "PersonalDataGender"),
            new ExportField("DateOfBirth","PersonalDataDateOfBirth"),
            new ExportField("LicencePlateNumber", "PersonalDataLicensePlateNumber"),
            new ExportField("Company", "PersonalDataCompany"),
            new ExportField("StreetAndNumber", "PersonalDataStreetAndNumber"),
            new ExportField("City", "PersonalDataCity"),
            new ExportField("ZipCode", "PersonalDataZipCode"),
            new ExportField("Country", "PersonalDataCountry"),
            new ExportField("PhoneNumber", "PersonalDataPhoneNumber"),
            new ExportField("Email","PersonalDataEmail"),
            new ExportField("Notes","PersonalDataNotes"),
            new ExportField("Document", "PersonalDataDocument"),
            new ExportField("DocumentNumber","PersonalDataDocumentNumber"),
            new ExportField("DocumentDateOfExpiry","PersonalDataDateOfExpiry"),
            new ExportField("DocumentDateOfIssue","PersonalDataDateOfIssue"),
            new ExportField("Nationality", "PersonalDataNationality"),
            new ExportField("VisitorClass","VisitAccessProfile"),
            new ExportField("ExpArrival","VisitExpectedArrival"),
            new ExportField("ExpDeparture","VisitExpectedDeparture"),
            new ExportField("Arrival","VisitArrival"),
            new ExportField("Departure", "VisitDeparture"),
            new ExportField("NotedArrival","VisitNotedArrival"),
            new ExportField("NotedDeparture","VisitNotedDeparture"),
            new ExportField("Host","VisitHost"),
            new ExportField("Attendant","VisitAttendant"),
            new ExportField("Location","VisitLocation"),
            new ExportField("Baggage","VisitBaggage"),
            new ExportField("Reason","VisitReason"),
            new ExportField("VisitNotes","VisitNotes"),
            new ExportField("ExtendedDoorOpeningTimes","VisitExtendedDoorOpeningTimes"),
            new ExportField("AuthFrom"),
            new ExportField("AuthUntil"),
            new ExportField("CardNumbers"),
        };

        /// <summary>
        /// The logger and context go to the base class, which supplies the Logger and dbContext
        /// members every method here uses.
        /// </summary>
        public VisitService(ILogger<VisitService> logger, VMContext dbContext) : base(logger, dbContext)
        {
        }
        /// <summary>
        /// Pages the visits chosen by the filter and also counts all matches, so the UI gets one
        /// page plus the overall total.
        /// </summary>
        public async Task<ResultModel<VisitList>> GetListAsync(FilterControlVisit filter, int pageSize)
        {
            try
            {
                // A null filter is replaced by a default one, so filtering and paging still run
                // with default values.
                var visit = filter ?? new FilterControlVisit();
                var filteredDataQuery = GetFilterControlVisit(visit);
                //For refresh case control
                if (visit.IsRefreshPage)
                {
                    // On refresh, every page loaded so far is fetched again as one page from the
                    // start. With pageSize 20 and Page 2, this reads 60 rows from page 0. The
                    // caller's filter object has its Page reset to 0 here.
                    pageSize *= (visit.Page + 1);
                    visit.Page = 0;
                }
                var list = await filteredDataQuery.AsNoTracking()
                      .Page(pageSize, visit.Page).ToVisitShort().ToListAsync();
                // The count runs on the unpaged query, so it is the total of all matching visits
                // rather than the size of this page.
                var count = await filteredDataQuery.AsNoTracking().CountAsync();
                return ResultModel<VisitList>.SuccessModelResult(new VisitList()
                {
                    Visits = list,
                    Count = count
                }, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                // The failure result carries the exception message back to the caller.
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitList>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Picks one visit of a visitor for a scanned card. All of that visitor's visits are loaded
        /// as VisitShort, and the card is matched in memory.
        /// </summary>
        public async Task<ResultModel<VisitShort>> GetAsync(string aceVisitorID, string card)
        {
            try
            {
                var dbEntities = await dbContext.Visits
                    .Where(v => v.Visitor.ACEVisitorID == aceVisitorID)
                    .ToVisitShort()
                    .ToListAsync();
                // With no visits, the result still echoes the requested ACE visitor ID, so the
                // caller knows which lookup missed.
                if (!dbEntities.Any())
                {
                    var notFoundResult = ResultModel<VisitShort>.SuccessModelResult(new()
                    {
                        ACEVisitorID = aceVisitorID
                    }, ErrorCode.NoError);
                    notFoundResult.IsNotFound = true;
                    return notFoundResult;
                }
                // Prefer the visit whose cards hold the scanned card, with leading zeros stripped
                // on both sides, then prefer visits that are not checked out. Sorting on a bool
                // descending puts true first, so a card match outranks status.
                var activeVisit = dbEntities
                    .OrderByDescending(d => d.Cards.Select(n => n.CardNumber.TrimZerosCard()).Contains(card.TrimZerosCard()))
                    .ThenByDescending(d => d.StatusInOutID != (int)StatusInOutEnum.Departured)
                    .FirstOrDefault();
                // The list is not empty here, so a visit is always returned. LINQ ordering is
                // stable, so ties keep database order. For example, a checked-out visit holding
                // the card beats an active visit without it.
                return ResultModel<VisitShort>.SuccessModelResult(activeVisit, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }
        /// <summary>
        /// Resolves a visitor's unique ID to its ACE ID and visit IDs. If a visit ID is given, that
        /// visit must also be valid for the visitor.
        /// </summary>
        public async Task<ResultModel<VisitorShort>> GetVisitorAceIdAsync(string uniqueId, Guid? visitID)
        {
            try
            {
                // A visitor is treated as not found when any of its visits has had the retention
                // policy applied, not just the requested one.
                var visitor = await dbContext.Visitors.FirstOrDefaultAsync(v => v.UniqueID == uniqueId && !v.IsDelete
                    && !v.Visits.Any(vv => vv.WasAppliedRetentionPolicy == true)
                );
                if (visitor == null)
                {
                    var notFoundResult = ResultModel<VisitorShort>.SuccessModelResult(new(), ErrorCode.NoError);
                    notFoundResult.IsNotFound = true;
                    return notFoundResult;
                }
                else
                {
                    // This check runs only when a visit ID is supplied. The visit must belong to a
                    // visitor with the same unique ID, must not be deleted and must not be under
                    // retention; otherwise the same not-found result is returned.
                    if (visitID.HasValue && await dbContext.Visits.FirstOrDefaultAsync(v => v.Visitor.UniqueID == uniqueId &&
                        !v.IsDelete && v.VisitID == visitID && v.WasAppliedRetentionPolicy != true) == null)
                    {
                        var noVisitResult = ResultModel<VisitorShort>.SuccessModelResult(new(), ErrorCode.NoError);
                        noVisitResult.IsNotFound = true;
                        return noVisitResult;
                    }

                    // NearestVisitID simply echoes the requested visit ID, which is null when none
                    // was given.
                    return ResultModel<VisitorShort>.SuccessModelResult(new()
                    {
                        ACEVisitorID = visitor.ACEVisitorID,
                        ActiveVisitID = visitor.ActiveVisitID,
                        VisitorID = visitor.VisitorID,
                        NearestVisitID = visitID
                    }, ErrorCode.NoError);
                }

            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitorShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }
        public async Task<ResultModel<List<AceVisitor>>> GetVisitorsAsync(string search, string uniqueID, int fetch)
        {
            try
            {
                // A valid email address must match exactly. Any other text matches as a
                // case-insensitive substring across id, names, phone and email. A given unique ID selects
                // that visitor (the web service looks visitors up by it, with no search text).
                var isEmailSearch = search.IsValidEmail();
                // A null search gives a null term, which turns off the text filter, so only the
                // unique ID and the other conditions apply.
                var term = search?.ToLower();
                // Deleted visitors and visitors with no visits at all are excluded. Take(fetch)
                // comes without any ordering, so which visitors fill the limit depends on the
                // database. BlacklistedBy is filled from the stored full name of the blacklisting
                // user.
                var visitors = await dbContext.Visitors
                    .Where(v => !v.IsDelete &&
                    (term == null || v.ACEVisitorID!.ToLower().Contains(term) || v.FirstName!.ToLower().Contains(term) ||
                    v.LastName!.ToLower().Contains(term) || v.Patronymic!.ToLower().Contains(term) || v.PhoneMobile!.ToLower().Contains(term) ||
                    (isEmailSearch ? v.Email!.ToLower() == term : v.Email!.ToLower().Contains(term))) &&
                    (uniqueID == null || v.UniqueID == uniqueID) &&
                    v.Visits.Any()
                    )
                    .Take(fetch)
                    .Select(v => new AceVisitor()
                    {
                        ACEVisitorID = v.ACEVisitorID,
                        VisitorUniqueID = v.UniqueID,
                        Title = v.Title,
                        FirstName = v.FirstName,
                        LastName = v.LastName,
                        Patronymic = v.Patronymic,
                        CarLicenceNumber = v.CarLicenceNumber,
                        CompanyName = v.CompanyName,
                        StreetHouseNo = v.StreetHouseNo,
                        City = v.City,
                        ZipCode = v.ZipCode,
                        Country = v.Country,
                        PhoneMobile = v.PhoneMobile,
                        Email = v.Email,
                        GenderID = v.GenderID,
                        DateOfBirth = v.DateOfBirth,
                        DocumentTypeID = v.DocumentTypeID,
                        DocumentOtherName = v.DocumentOtherName,
                        DocumentNumber = v.DocumentNumber,
                        DocumentDateOfExpiry = v.DocumentDateOfExpiry,
                        DocumentDateOfIssue = v.DocumentDateOfIssue,
                        Nationality = v.Nationality,
                        Notes = v.Notes,
                        IsBlacklist = v.IsBlacklist,
                        BlacklistReason = v.BlacklistReason,
                        BlacklistedBy = v.BlacklistedByUserFullName,
                        ACELockoutID = v.ACELockoutID
                    }).ToListAsync();
                return ResultModel<List<AceVisitor>>.SuccessModelResult(visitors, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<List<AceVisitor>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }



        /// <summary>
        /// Returns the listed visits with their cards and visitor. There is no deletion or
        /// retention filter here, so soft-deleted visits are returned too. IDs that match nothing
        /// are left out silently.
        /// </summary>
        public async Task<ResultModel<List<VisitShort>>> GetListAsync(List<Guid> visitIds)
        {
            try
            {
                return ResultModel<List<VisitShort>>.SuccessModelResult(await dbContext.Visits.Include(x => x.VisitCards).Include(w => w.Visitor).Where(w => visitIds.Contains(w.VisitID)).ToVisitShort().ToListAsync(), ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<List<VisitShort>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        public async Task<ResultModel> BulkDeleteAsync(List<Guid> visitIds, string userID)
        {
            try
            {
                // Visits that are already deleted, under retention, or are their visitor's active
                // visit are filtered out. Their IDs are skipped without any error.
                var visits = await dbContext.Visits.Include(x => x.VisitCards).Include(x => x.TempCards).Include(w => w.Visitor).Where(w => visitIds.Contains(w.VisitID)
                && w.IsDelete!=true && w.WasAppliedRetentionPolicy != true && w.Visitor.ActiveVisitID != w.VisitID).ToListAsync();
                for (int i = visits.Count - 1; i >= 0; i--)
                {
                    Visit visit = visits[i];
                    visit.IsDelete = true;
                    visit.DeletedUserID = userID;
                    // DeletedDate and UpdateDate come from separate UtcNow calls, so they can
                    // differ by a tiny amount.
                    visit.DeletedDate = DateTimeOffset.UtcNow;
                    visit.UpdateDate = DateTimeOffset.UtcNow;
                    // Temporary cards are removed from the database, while the visit itself is
                    // only flagged as deleted.
                    dbContext.TempCards.RemoveRange(visit.TempCards);
                    // Cards are released only when at least one card is still active. The query
                    // leaves out the visitor's active visit, so ActiveVisitID is left as it is.
                    if (visit.VisitCards.Any(vv => vv.IsActive))
                    {
                        foreach (var visitCards in visit.VisitCards)
                        {
                            // Every card of the visit is deactivated, including ones that were
                            // already inactive, once any card is found active.
                            visitCards.IsActive = false;
                        }
                    }
                }
                // All flagged visits are committed in one SaveChanges call. When nothing matched,
                // the database round trip is skipped.
                if (visits.Count > 0)
                {
                    await dbContext.SaveChangesAsync();
                }

                // Success is returned even when none of the requested visits qualified for
                // deletion.
                return ResultModel.SuccessResult(ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel.FailureResult(ErrorCode.GeneralException, ex.Message);
            }
        }
    }
}
