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
        /// The column order in export files follows this array. The second name, where given, is
        /// the source property the value is read from.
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

        public VisitService(ILogger<VisitService> logger, VMContext dbContext) : base(logger, dbContext)
        {
        }
        /// <summary>
        /// Returns one page of filtered visits together with the total count. Errors are logged and
        /// returned as GeneralException.
        /// </summary>
        public async Task<ResultModel<VisitList>> GetListAsync(FilterControlVisit filter, int pageSize)
        {
            try
            {
                // A null filter falls back to the defaults, which start at page 0 with no
                // criteria.
                var visit = filter ?? new FilterControlVisit();
                var filteredDataQuery = GetFilterControlVisit(visit);
                //For refresh case control
                if (visit.IsRefreshPage)
                {
                    // On refresh the client wants every page loaded so far in one call. Page 2
                    // with size 20 becomes page 0 with size 60, so the grid keeps its rows.
                    pageSize *= (visit.Page + 1);
                    visit.Page = 0;
                }
                // Count runs on the unpaged filter so the client sees the total number of matches,
                // not the size of the page.
                var list = await filteredDataQuery.AsNoTracking()
                      .Page(pageSize, visit.Page).ToVisitShort().ToListAsync();
                var count = await filteredDataQuery.AsNoTracking().CountAsync();
                return ResultModel<VisitList>.SuccessModelResult(new VisitList()
                {
                    Visits = list,
                    Count = count
                }, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitList>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        public async Task<ResultModel<VisitFull>> GetAsync(Guid visitId)
        {
            try
            {
                // The visitor's active visit cards are included so the full view can show cards
                // held on another visit.
                var currentVisit = await dbContext.Visits
                    .Include(x => x.Visitor)
                    .Include(x => x.TemplateVehicle)
                    .Include(x => x.TempVehicle)
                    .Include(x => x.VisitCards)
                    .Include(x => x.Visitor.ActiveVisit.VisitCards)
                    .Include(x => x.TempCards)
                    .Include(x => x.DetailsView.ClosedBy)
                    .Include(x => x.DetailsView)
                    .Include(x => x.Visitor.VisitorDetailView)
                    .Include(x => x.Visitor.VisitorDetailView.ApprovedBy)
                    .FirstOrDefaultAsync(v => v.VisitID == visitId);

                // A missing visit fails with ModelWasNotFound and the requested id. Most lookups
                // here instead succeed with IsNotFound set.
                if (currentVisit == null)
                {
                    return ResultModel<VisitFull>.FailureModelResult(ErrorCode.ModelWasNotFound, visitId.ToString());
                }
                else
                {
                    return ResultModel<VisitFull>.SuccessModelResult(currentVisit.ToVisitFull(), ErrorCode.NoError);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitFull>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }

        }
        public async Task<ResultModel<VisitShort>> GetAsync(string aceVisitorID, string card)
        {
            try
            {
                // Every visit of the visitor is loaded, deleted ones included. An empty result is
                // reported as not-found while still succeeding, with the id echoed back.
                var dbEntities = await dbContext.Visits
                    .Where(v => v.Visitor.ACEVisitorID == aceVisitorID)
                    .ToVisitShort()
                    .ToListAsync();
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
                // on both sides, then prefer visits that are not cancelled. Sorting on a bool
                // descending puts true first, so a card match outranks status.
                var activeVisit = dbEntities
                    .OrderByDescending(d => d.Cards.Select(n => n.CardNumber.TrimZerosCard()).Contains(card.TrimZerosCard()))
                    .ThenByDescending(d => d.StatusInOutID != VisitStatus.Cancelled)
                    .FirstOrDefault();
                return ResultModel<VisitShort>.SuccessModelResult(activeVisit, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitShort>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }
        public async Task<ResultModel<VisitorShort>> GetVisitorAceIdAsync(string uniqueId, Guid? visitID)
        {
            try
            {
                // A visitor is found only when it is not deleted and none of its visits is under
                // the retention policy.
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
                    // When a visit id is given, it must belong to this visitor, be undeleted and
                    // not be under retention. If not, the call reports not-found even though the
                    // visitor exists.
                    if (visitID.HasValue && await dbContext.Visits.FirstOrDefaultAsync(v => v.Visitor.UniqueID == uniqueId &&
                        !v.IsDelete && v.VisitID == visitID && v.WasAppliedRetentionPolicy != true) == null)
                    {
                        var noVisitResult = ResultModel<VisitorShort>.SuccessModelResult(new(), ErrorCode.NoError);
                        noVisitResult.IsNotFound = true;
                        return noVisitResult;
                    }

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
                // case-insensitive substring across id, names, phone and email.
                var isEmailSearch = search.IsValidEmail();
                var visitors = await dbContext.Visitors
                    .Where(v => !v.IsDelete &&
                    (v.ACEVisitorID!.ToLower().Contains(search!.ToLower()) || v.FirstName!.ToLower().Contains(search.ToLower()) ||
                    v.LastName!.ToLower().Contains(search.ToLower()) || v.PatronymicName!.ToLower().Contains(search.ToLower()) || v.PhoneNumber!.ToLower().Contains(search.ToLower()) ||
                    (isEmailSearch ? v.Email!.ToLower() == search.ToLower() : v.Email!.ToLower().Contains(search.ToLower()))) &&
                    v.UniqueID != uniqueID &&
                    v.Visits.Any()
                    )
                    .Select(v => new { visitorId = v.VisitorID, nearestVisit = v.Visits.OrderByDescending(d => d.StatusInOutID).ThenByDescending(d => d.UpdateDate).FirstOrDefault() })
                    .Take(fetch)
                    .Join(dbContext.Visits.Include(x => x.TemplateVehicle)
                    .Include(x => x.TempVehicle)
                    .ThenInclude(x => x.Visit.Visitor)
                    .Include(x => x.Host)
                        .ThenInclude(x => x.Employee)
                    .ThenInclude(x => x.EmployeeDetailView),
                    g => g.nearestVisit.VisitID, p => p.VisitID, (join, visit) => new AceVisitor()
                    {
                        VisitId = join.nearestVisit.VisitID,
                        VisitorID = join.visitorId,
                        HostClosedBy = visit.DetailsView.ClosedBy.FirstName + " " + visit.DetailsView.ClosedBy.LastName,
                        CloseDate = visit.DetailsView.ClosedDate,
                        PersonalDataAssigneeId = visit.Host.Employee.IdNumber,
                        EmployeeAssignedBy = visit.Host.EmployeeAssignedBy,
                        VisitStatus = visit.StatusInOutID.ToString(),
                        IDNumber = visit.Visitor.ACEVisitorID,
                        Title = visit.PersonalDataTitle,
                        FirstName = visit.PersonalDataFirstName,
                        LastName = visit.PersonalDataLastName,
                        PatronymicName = visit.PersonalDataPatronymic,
                        LicencePlateNumber = visit.PersonalDataLicenseNumber,
                        Company = visit.PersonalDataCompany,
                        StreetAndNumber = visit.PersonalDataStreetNumber,
                        City = visit.PersonalDataCity,
                        ZipCode = visit.PersonalDataZipCode,
                        Country = visit.PersonalDataCountry,
                        PhoneNumber = visit.PersonalDataPhoneNumber,
                        Email = visit.PersonalDataEmail,
                        Gender = visit.PersonalDataGender.ToString(),
                        DateOfBirth = visit.PersonalDataDateOfBirth,
                        DocumentNumber = visit.PersonalDataDocumentNumber,
                        DocumentDateOfExpiry = visit.PersonalDataDateOfExpiry,
                        DocumentDateOfIssue = visit.PersonalDataDateOfIssue,
                        Document = visit.PersonalDataDocument.ToString(),
                        Nationality = visit.PersonalDataNationality,
                        UniqueID = visit.Visitor.UniqueID,
                        Notes = visit.PersonalDataNotes,
                        VisitorClass = visit.VisitAccessProfile,
                        ExpArrival = visit.VisitExpectedArrival,
                        ExpDeparture = visit.VisitExpectedDeparture,
                        Arrival = visit.VisitArrival,
                        Departure = visit.VisitDeparture,
                        NotedArrival = visit.VisitNotedArrival,
                        NotedDeparture = visit.VisitNotedDeparture,
                        Host = visit.VisitHost,
                        Attendant = visit.VisitAttendant,
                        VisitNotes = visit.VisitNotes,
                        ExtendedDoorOpeningTimes = visit.VisitExtendedDoorOpeningTimes,
                        Vehicle = visit.VisitLocationCar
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
        /// Matches an incoming visitor, by unique id, to a visit today or to stored visitor data
        /// for reuse.
        /// </summary>
        public async Task<ResultModel<VisitFull>> GetVisitorAsync(AceVisitor aceVisitor)
        {
            try
            {
                var now = DateTimeOffset.Now;
                //Check if visitor is not already in the database exist
                var visitor = await dbContext.Visitors.Where(v => v.UniqueID == aceVisitor.UniqueID).FirstOrDefaultAsync();
                if (visitor == null)
                {
                    var notFoundResult = ResultModel<VisitFull>.SuccessModelResult(new VisitFull(), ErrorCode.NoError);
                    notFoundResult.IsNotFound = true;
                    return notFoundResult;
                }

                //Checking whether the visitor has active visit for the current day
                if (visitor.Visits != null && visitor.Visits.Count > 0 && visitor.Visits.All(v => v.WasAppliedRetentionPolicy != true))
                {
                    // A visit counts for today when its expected window overlaps today in days and
                    // it is not cancelled. The most recently updated visit wins.
                    var visit = visitor.Visits.Where(x => DateUtils.AreOverlapInDays(
                        x.ExpectedArrival, x.ExpectedDeparture, now, now, true) && x.VisitorID == visitor.VisitorID && x.StatusInOutID != VisitStatus.Cancelled)
                        .OrderByDescending(x => x.UpdateDate).FirstOrDefault();

                    if (visit == null)
                    {
                        var noVisitResult = ResultModel<VisitFull>.SuccessModelResult(new VisitFull(), ErrorCode.NoError);
                        noVisitResult.IsNotFound = true;
                        return noVisitResult;
                    }
                }

                //Check visitor is already in the database but has no visits
                var visitorWithNoVisit = await dbContext.VisitorDetailsViews.Where(v => v.UniqueID == aceVisitor.UniqueID && v.FirstName == aceVisitor.FirstName
                && v.LastName == aceVisitor.LastName && v.PatronymicName == aceVisitor.PatronymicName &&
                v.PhoneNumber == aceVisitor.PhoneNumber && v.DocumentNumber == aceVisitor.DocumentNumber
                && v.Email == aceVisitor.Email && v.NumberOfExpectedVisits == 0).FirstOrDefaultAsync(x => x.UpdatedDate != null);

                if (visitorWithNoVisit != null)
                {
                    // VisitId carries the visitor's id here, not a visit id, because the match has
                    // no visit.
                    var model = new VisitFull()
                    {
                        VisitId = visitorWithNoVisit.VisitorID,
                        Visitor = new VisitorShort()
                        {
                            VisitorID = aceVisitor.VisitorID,
                            ACEVisitorID = aceVisitor.IDNumber,
                            Document = visitorWithNoVisit.Document,
                            Email = visitorWithNoVisit.Email,
                            FirstName = visitorWithNoVisit.FirstName,
                            LastName = visitorWithNoVisit.LastName,
                            DateOfBirth = visitorWithNoVisit.DateOfBirth,
                            DocumentNumber = visitorWithNoVisit.DocumentNumber,
                            UniqueID = visitorWithNoVisit.UniqueID,
                            PatronymicName = visitorWithNoVisit.PatronymicName,
                            Gender = (int)visitorWithNoVisit.Gender,
                            DocumentDateOfIssue = visitorWithNoVisit.DocumentDateOfIssue,
                            PhoneNumber = visitorWithNoVisit.PhoneNumber,
                            Nationality = visitorWithNoVisit.Nationality,
                            PersonalDataLockedDate = visitorWithNoVisit.DetailsView.PersonalDataLockedDate,
                            PersonalDataLockedId = visitorWithNoVisit.DetailsView.PersonalDataLockedID,
                            DocumentDateOfExpiry = visitorWithNoVisit.DocumentDateOfExpiry
                        },
                        CardActivation = visitorWithNoVisit.CardActivation,
                        HostFirstName = visitorWithNoVisit.HostFirstName,
                        HostLastName = visitorWithNoVisit.HostLastName,
                        DepartmentName = visitorWithNoVisit.DepartmentName,
                        HostClosedDate = visitorWithNoVisit.HostClosedDate,
                        HostPersonalDataLockedDate = visitorWithNoVisit.DetailsView!.PersonalDataLockedDate,
                        AccompanyingPersons = visitorWithNoVisit.DetailsView.AccompanyingPersons!
                    };
                    return ResultModel<VisitFull>.SuccessModelResult(model, ErrorCode.NoError);
                }

                //There is visitor in the database but no visit and none with same unique id matching. 
                var visitorOnlyResult = ResultModel<VisitFull>.SuccessModelResult(new VisitFull()
                {
                    Visitor = visitor.ToVisitorShort()
                }, ErrorCode.NoError);
                visitorOnlyResult.IsNotFound = true;
                return visitorOnlyResult;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitFull>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Returns today's visit with cards and vehicle, to send back to the access control system.
        /// </summary>
        public async Task<ResultModel<VisitFull>> GetNextVisitAsync(AceVisitor aceVisitor)
        {
            try
            {
                var now = DateTimeOffset.Now;

                //Check if visitor is not already in the database exist
                var visitor = await dbContext.Visitors.Where(v => v.UniqueID == aceVisitor.UniqueID).FirstOrDefaultAsync();
                if (visitor == null)
                {
                    var notFoundResult = ResultModel<VisitFull>.SuccessModelResult(new VisitFull(), ErrorCode.NoError);
                    notFoundResult.IsNotFound = true;
                    return notFoundResult;
                }
                else
                {
                    // The visit search is skipped when any of the visitor's visits is under the
                    // retention policy.
                    if (visitor.Visits != null && visitor.Visits.Count > 0 && visitor.Visits.All(v => v.WasAppliedRetentionPolicy != true))
                    {
                        // The day-overlap test runs inside the query, so it must stay translatable
                        // by the provider or be evaluated on the client.
                        var visit = dbContext.Visits.Include(x => x.TemplateVehicle)
                            .Include(x => x.TempVehicle)
                            .ThenInclude(x => x.Visit.Visitor)
                            .Include(x => x.Visitor)
                            .Include(x => x.VisitCards).ThenInclude(x => x.Visit.TemplateVehicle)
                            .Include(x => x.TempCards)
                            .Include(x => x.Host)
                                .ThenInclude(x => x.Employee)
                            .ThenInclude(x => x.EmployeeDetailView)
                            .Include(x => x.DetailsView)
                            .FirstOrDefault(v =>
                            DateUtils.AreOverlapInDays(v.ExpectedArrival, v.ExpectedDeparture, now, now, true)
                            && v.VisitorID == visitor.VisitorID && v.StatusInOutID != VisitStatus.Cancelled);

                        if (visit != null)
                        {
                            // Temp cards replace visit cards with the same number, so a card is
                            // listed once. A visit card is dropped when a temp card has its
                            // number, then all temp cards are appended.
                            var visitorCards = visit.VisitCards.Where(card => !visit.TempCards.Any(x => card.Card.CardNumber == x.CardNumber)).Select(c => c.Card).ToList();
                            visitorCards.AddRange(visit.TempCards);
                            var visitorUniqueIDVisitReferences = dbContext.VisitReferences.Where(x => x.PreviousVisitID == visit.VisitID).ToList();
                            var uniqueIDVisits = dbContext.Visits
                                                .Include(x => x.TemplateVehicle)
                                                .Where(r => visitorUniqueIDVisitReferences.Any(vv => vv.CurrentVisitID == r.VisitID)).ToList();
                            // Plate lookup order: the temp vehicle's own plate, then the plate of
                            // the template vehicle on the temp vehicle's visit, then this visit's
                            // template vehicle. Last comes the first active template vehicle among
                            // visits that reference this one as previous. The result is null when
                            // none of these exist.
                            var vehicle = visit.TempVehicle == null ? visit.TemplateVehicle == null ?
                                       uniqueIDVisits.FirstOrDefault(x => x.TemplateVehicle != null && x.TemplateVehicle.IsActive == true)?.TemplateVehicle?.
                                       LicensePlateNumber : visit.TemplateVehicle.LicensePlateNumber :
                                       visit.TempVehicle.LicensePlateNumber != null ? visit.TempVehicle.LicensePlateNumber : visit.TempVehicle.Visit.TemplateVehicle.LicensePlateNumber;

                            //Visit object to send back to access control system 
                            var model = new VisitFull()
                            {
                                VisitId = visit.VisitID,
                                PrintBadge = visit.PrintBadge,
                                Visitor = new VisitorShort()
                                {
                                    ACEVisitorID = visit.Visitor.ACEVisitorID,
                                    VisitorID = visit.VisitorID,
                                    Document = visit.Visitor.Document,
                                    Email = visit.Visitor.Email,
                                    FirstName = visit.Visitor.FirstName,
                                    LastName = visit.Visitor.LastName,
                                    DateOfBirth = visit.Visitor.DateOfBirth,
                                    DocumentNumber = visit.Visitor.DocumentNumber,
                                    UniqueID = visit.Visitor.UniqueID,
                                    PatronymicName = visit.Visitor.PatronymicName,
                                    Gender = (int)visit.Visitor.Gender,
                                    DocumentDateOfIssue = visit.Visitor.DocumentDateOfIssue,
                                    PhoneNumber = visit.Visitor.PhoneNumber,
                                    Nationality = visit.Visitor.Nationality,
                                    PersonalDataLockedDate = visit.DetailsView.PersonalDataLockedDate,
                                    PersonalDataLockedId = visit.DetailsView.PersonalDataLockedID,
                                    DocumentDateOfExpiry = visit.Visitor.DocumentDateOfExpiry
                                },
                                CardActivation = visit.DetailsView?.CardActivation,
                                HostFirstName = visit.Host.Employee.FirstName,
                                HostLastName = visit.Host.Employee.LastName,
                                DepartmentName = visit.Host.Employee.DepartmentName,
                                HostClosedDate = visit.DetailsView.ClosedDate,
                                HostPersonalDataLockedDate = visit.DetailsView.PersonalDataLockedDate,
                                AccompanyingPersons = visit.DetailsView.AccompanyingPersons,
                                ExtendedDoorOpeningTimes = visit.ExtendedDoorOpeningTimes,
                                Company = visit.Company,
                                Baggage = visit.Baggage,
                                Reason = visit.Reason,
                                Notes = visit.Notes,
                                Location = visit.Location,
                                EmployeeAssignedBy = visit.Host.Employee.EmployeeDetailView.AssignedBy,
                                VisitAccessProfile = visit.VisitAccessProfile,
                                ExpectedArrival = visit.ExpectedArrival,
                                ExpectedDeparture = visit.ExpectedDeparture,
                                Attendant = visit.Attendant
                            };

                            return ResultModel<VisitFull>.SuccessModelResult(model, ErrorCode.NoError);
                        }
                    }

                    //There is visitor in the database based on unique id  but no visit. 
                    var visitorOnlyResult = ResultModel<VisitFull>.SuccessModelResult(new VisitFull()
                    {
                        Visitor = visitor.ToVisitorShort()
                    }, ErrorCode.NoError);
                    visitorOnlyResult.IsNotFound = true;
                    return visitorOnlyResult;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<VisitFull>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        public async Task<ResultModel<List<VisitShort>>> GetListAsync(List<Guid> visitIds)
        {
            try
            {
                // Ids with no matching visit are left out, so the result can be shorter than the
                // input.
                return ResultModel<List<VisitShort>>.SuccessModelResult(await dbContext.Visits.Include(x => x.VisitCards).Include(w => w.Visitor).Where(w => visitIds.Contains(w.VisitID)).ToVisitShort().ToListAsync(), ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, ex.Message);
                return ResultModel<List<VisitShort>>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }

        /// <summary>
        /// Soft-deletes the visits and releases their cards. userID is recorded as the deleting
        /// user.
        /// </summary>
        public async Task<ResultModel> BulkDeleteAsync(List<Guid> visitIds, string userID)
        {
            try
            {
                // Only visits not yet deleted, not under retention, and not the visitor's active
                // visit are soft-deleted. Ids that match nothing are skipped, with no error.
                var visits = await dbContext.Visits.Include(x => x.VisitCards).Include(x => x.TempCards).Include(w => w.Visitor).Where(w => visitIds.Contains(w.VisitID)
                && w.IsDelete!=true && w.WasAppliedRetentionPolicy != true && w.Visitor.ActiveVisitID != w.VisitID).ToListAsync();
                // Walking backwards leaves the list's indices intact if an entry is removed inside
                // the loop.
                for (int i = visits.Count - 1; i >= 0; i--)
                {
                    Visit visit = visits[i];
                    visit.IsDelete = true;
                    visit.DeletedUserID = userID;
                    visit.DeletedDate = DateTimeOffset.UtcNow;
                    visit.UpdateDate = DateTimeOffset.UtcNow;
                    // Temp cards are removed outright while the visit itself is only flagged as
                    // deleted.
                    dbContext.TempCards.RemoveRange(visit.TempCards);
                    // Cards are released and the visitor's active visit cleared only when at least
                    // one card is still active. Otherwise ActiveVisitID is left as it is.
                    if (visit.VisitCards.Any(vv => vv.IsActive))
                    {
                        foreach (var visitCards in visit.VisitCards)
                        {
                            visitCards.IsActive = false;
                        }
                        visit.Visitor.ActiveVisitID = null;
                    }
                }
                // Nothing is saved when no visit matched, so an empty or stale id list still
                // returns success.
                if (visits.Count > 0)
                {
                    await dbContext.SaveChangesAsync();
                }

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
