// Not built (058 csproj <Compile Remove>): the first commit's methods of VisitService.cs and VisitService.CardReassignmentAndLookups.cs that are
// written against another visit model (Visit.PersonalData*, TemplateVehicle, DetailsView, VisitorDetailsViews,
// VisitReferences, VisitEdit.Visitor/PlannedStart, DuplicateVisit.Id/Status, DashboardSummary.Total*, StatusInOut,
// VisitStatus, AceCreateVisitor ...), line for line, with the using lines of both files. The built VisitService has
// stored-model methods of the same names in its other parts (.GetById, .GetVisitor, .NextVisit, .Duplicates, .Dashboard, .SyncFromAce) and GetVisitorsAsync rewritten
// in VisitService.cs (README, "Parts left out of the build").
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
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces.QrCode;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Searching;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.QrCodes;
using Ixdalin.Ace.VisitorManagement.Common.Exceptions;
using Ixdalin.Ace.VisitorManagement.Common.Helpers;
using Ixdalin.Ace.VisitorManagement.Data.Models.Enums;
using HarmonyHelper.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VisitCardType = Ixdalin.Ace.VisitorManagement.Data.Models.Enums.VisitCardType;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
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

        // VisitService.CardReassignmentAndLookups.cs
    public async Task<ResultModel<DuplicateVisit>> CheckDuplicatesAsync(VisitEdit model)
    {
        try
        {
            // Visitors without a unique ID and external visitors are never checked, and the result
            // is success with a null payload. Callers must treat null as "no duplicate".
            if (string.IsNullOrEmpty(model.Visitor.UniqueID) || model.Visitor.IsExternal == true) return ResultModel<DuplicateVisit>.SuccessModelResult(null, ErrorCode.NoError);

            var query = dbContext.Visits.Where(v => v.VisitorID == model.VisitorID &&
                                                  (v.StatusInOutID == (int)StatusInOut.PreCheckIn ||
                                                   v.StatusInOutID == (int)StatusInOut.Out ||
                                                   v.StatusInOutID == (int)StatusInOut.CheckedOut ||
                                                   v.StatusInOutID == (int)StatusInOut.Unknown ||
                                                   v.StatusInOutID == (int)StatusInOut.In ||
                                                   v.StatusInOutID == (int)StatusInOut.ReCheckIn) &&
                                                   v.VisitID != model.Id);
            // Only the first matching visit, in database order, is examined. Other overlapping
            // visits for the same visitor are not reported.
            var visit = await query.FirstOrDefaultAsync();
            if (visit == null) return ResultModel<DuplicateVisit>.SuccessModelResult(null, ErrorCode.NoError);

            var result = new DuplicateVisit
            {
                Id = visit.VisitID,
                HostTitle = visit.Host?.Title ?? visit.Visitor.Host.Title,
                LocationFrom = visit.Location.Title ?? string.Empty,
                PlannedStart = visit.PlannedStart + visit.OffsetPlannedStart,
                PlannedEnd = visit.PlannedEnd + visit.OffsetPlannedEnd,
                Status = visit.StatusInOutID,
                IsDuplicate = false
            };

            var currentVisit = await dbContext.Visits.FirstOrDefaultAsync(v => v.VisitID == model.Id);
            // The match counts as the archive visit when its ID equals the edited visit's stored
            // ID. A missing current visit is replaced by a new Visit, so the comparison still runs
            // without a null check.
            result.IsArchiveVisit = visit.VisitID == (currentVisit ?? new Data.Models.Visit()).VisitID;
            if (result.IsArchiveVisit) result.IsDuplicate = true;
            else result.IsDuplicate = (model.PlannedStart + model.OffsetPlannedStart < visit.PlannedEnd + visit.OffsetPlannedEnd) && (visit.PlannedStart + visit.OffsetPlannedStart < model.PlannedEnd + model.OffsetPlannedEnd);

            return ResultModel<DuplicateVisit>.SuccessModelResult(result, ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<DuplicateVisit>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
        }
    }

    public async Task<ResultModel<DashboardSummary>> DashboardAsync(int buildingCapacity)
    {
        try
        {
            var countryVisitQuery = dbContext.Visits.Where(v => v.StatusInOutID == (int)StatusInOut.In || v.StatusInOutID == (int)StatusInOut.ReCheckIn || v.StatusInOutID == (int)StatusInOut.PreCheckIn);

            // The restriction counts are split by visitor kind. Country visitor restrictions apply
            // to external visitors and employee restrictions to internal ones, and both run over
            // the same In, ReCheckIn and PreCheckIn set.
            var totalCheckInRestrictionVisit = countryVisitQuery.Where(v => v.Country.IsCheckInRestrictionForVisitor == true && v.Visitor.IsExternal == true).Count();
            var totalCheckInRestrictionEmployee = countryVisitQuery.Where(v => v.Country.IsCheckInRestrictionForEmployee == true && v.Visitor.IsExternal == false).Count();
            // Counts PreCheckIn visits that have at least one inactive visit card.
            var totalCheckInOutsidePlanned = dbContext.Visits.Where(v => v.StatusInOutID == (int)StatusInOut.PreCheckIn && v.VisitCards.Any(c=> !c.IsActive)).Count();
            var dashboardSummary = new DashboardSummary
            {
                TotalCheckedIn = dbContext.Visits.Where(v => v.StatusInOutID == (int)StatusInOut.In).Count(),
                TotalCheckedOut = dbContext.Visits.Where(v => v.StatusInOutID == (int)StatusInOut.Out).Count(),
                TotalPlannedCheckIn = dbContext.Visits.Where(v => v.StatusInOutID == (int)StatusInOut.PreCheckIn).Count(),
                TotalRestrictionCheckIn = totalCheckInRestrictionVisit + totalCheckInRestrictionEmployee,
                TotalCheckInOutsidePlanned = totalCheckInOutsidePlanned
            };

            // Integer division truncates, so 7 checked in with a capacity of 30 gives 23, not
            // 23.33. A capacity of zero throws DivideByZeroException, which is caught and returned
            // as a failure.
            dashboardSummary.TotalPercentageCheckedIn = dashboardSummary.TotalCheckedIn * 100 / buildingCapacity;
            return ResultModel<DashboardSummary>.SuccessModelResult(dashboardSummary, ErrorCode.NoError);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return ResultModel<DashboardSummary>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
        }
    }

    public async Task<ResultSyncDataFromACE> SyncDataFromACEAsync(List<AceUpdateVisitor> data)
    {
        try
        {
            if (data is null) return null;
            var result = new ResultSyncDataFromACE();
            result.Peoples = new List<AceCreateVisitor>();

            foreach (var v in data)
            {
                // These copy the internal settings onto the incoming item's own fields, which are
                // null when there are no settings. ManageVisitorAceAsync receives this updated
                // item below.
                v.validPeriodicity = v.InternalSettings?.ValidPeriodicity;
                v.validFrom = v.InternalSettings?.ValidFrom;
                v.validTo = v.InternalSettings?.ValidTo;

                var visitor = await dbContext.Visitors.Where(vs => vs.UniqueID == v.AceID).FirstOrDefaultAsync();
                // Unknown IDs and external visitors are skipped, so only internal visitors are
                // synced back.
                if (visitor == null || visitor.IsExternal == true) continue;

                var activeVisit = await dbContext.Visits.Where(av => av.VisitorID == visitor.VisitorID && !av.IsDelete && !av.WasAppliedRetentionPolicy).FirstOrDefaultAsync();
                // The query already filters out deleted visits, so activeVisit is either null or
                // not deleted here.
                if (activeVisit?.IsDelete==true) continue;

                result.Peoples.Add(new AceCreateVisitor
                {
                    AceID = v.AceID,
                    firstName = v.firstName,
                    lastName = v.lastName,
                    legalConfirmationID = v.legalConfirmationID,
                    companyName = v.companyName,
                    visitFrom = v.visitFrom,
                    visitTo = v.visitTo,
                    visitorTypeID = v.visitorTypeID,
                    InternalSettings = new AceInternalSettings
                    {
                        InternalId = v.InternalSettings?.InternalId,
                        ValidFrom = v.InternalSettings?.ValidFrom,
                        ValidPeriodicity = v.InternalSettings?.ValidPeriodicity,
                        ValidTo = v.InternalSettings?.ValidTo,
                        LegalDocuments = v.InternalSettings?.LegalDocuments
                    }
                });
               
                // InternalSettings is dereferenced without a null check here, unlike the lines
                // above. A null InternalSettings throws, and the catch below then returns null for
                // the whole batch.
                if (!string.IsNullOrEmpty(v.InternalSettings.LegalDocuments) || !string.IsNullOrEmpty(v.InternalSettings.ValidPeriodicity) 
                    || v.InternalSettings.ValidFrom != null || v.InternalSettings.ValidTo != null)
                {
                    await ManageVisitorAceAsync(visitor, AceVisitorType.Updated, v, visitor.VisitorID);

                    if (activeVisit != null) await AddVisitorFileAsync(activeVisit, false);
                }
            }


            return result;
        }
        catch (UnauthorizedException uaEx)
        {
            // Authorization failures are rethrown to the caller. Any other error is logged and
            // makes the method return null, the same as null input.
            throw uaEx;
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, ex.Message);
            return null;
        }
    }
    }
}
