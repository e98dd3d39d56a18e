/*
 * Creates or updates a visit and its visitor from an ACE edit request, copying each field only
 * where the caller's field-access settings allow it. An existing visit is loaded by ID; for a new
 * one, a visitor is looked up by ACE visitor ID, then by unique ID, and created if neither
 * matches. A first save stores the visit-to-visitor link, then the permitted visitor fields, visit
 * fields, host, attendant and document-file links are updated. A second save commits those
 * changes. Errors are logged and returned as a failure result, and a missing visit is flagged as
 * not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class VisitService : BaseService<VisitService>, IVisitService
    {
        /// <summary>
        /// Returns the visit ID on success. Almost every field is gated by
        /// fieldAccess.HaveAccessToField, so a field the caller may not edit keeps its stored
        /// value. userID is recorded only as the creator of a newly created visit.
        /// </summary>
        public async Task<ResultModel<Guid>> EditAsync(VisitEditFromACE data, string userID, Dictionary<string, ConfigurationSystemByGroup> fieldAccess)
        {
            try
            {
                Visit? visit = null;
                Visitor? visitor = null;
                // A non-null VisitID means edit an existing visit, and null means create one. On
                // edit the visitor comes from the visit itself, with no lookup by ACE or unique
                // ID.
                if (data.Visit.VisitID is not null)
                {
                    // Deleted visits and visits that had the retention policy applied are filtered
                    // out, so they come back as not found. Including Visitor loads the linked
                    // visitor for reuse below.
                    visit = await dbContext.Visits.Include(v => v.Visitor).Where(v => v.VisitID == data.Visit.VisitID && !v.IsDelete && !v.WasAppliedRetentionPolicy).FirstOrDefaultAsync();
                    if (visit == null)
                    {
                        var message = $"Visit {data.Visit.VisitID} not found";
                        Logger.LogInformation(message);
                        var notFoundResult = ResultModel<Guid>.FailureModelResult(ErrorCode.GeneralException, message);
                        // IsNotFound lets callers tell a missing visit apart from other
                        // GeneralException failures, which share the same error code.
                        notFoundResult.IsNotFound = true;
                        return notFoundResult;
                    }
                    visitor = visit.Visitor;
                }
                else
                {
                    // UpdateDate is not set here; it is stamped for both new and edited visits
                    // further down.
                    visit = new Visit
                    {
                        VisitID = Guid.NewGuid(),
                        CreationDate = DateTimeOffset.UtcNow,
                        CreatorUserID = userID
                    };
                    dbContext.Add(visit);
                    if (!string.IsNullOrEmpty(data.ACEVisitorID))
                        visitor = await dbContext.Visitors.Where(v => v.ACEVisitorID == data.ACEVisitorID).FirstOrDefaultAsync();

                    if (visitor == null && !string.IsNullOrEmpty(data.Visit.VisitorUniqueID))
                        visitor = await dbContext.Visitors.Where(v => v.UniqueID == data.Visit.VisitorUniqueID).FirstOrDefaultAsync();
                }

                // This branch also runs when an existing visit has no linked visitor. The
                // request's blacklist flag is applied only to a visitor created here, so an
                // existing visitor's blacklist state is never changed by this method.
                if (visitor == null)
                {
                    visitor = await createVisitor(data.ACEVisitorID);
                    if (data.Visit.IsBlacklist)
                    {
                        visitor.IsBlacklist = true;
                        visitor.BlacklistReason = data.Visit.BlacklistReason ?? "";
                    }
                }
                else
                {
                    // An empty ACE visitor ID in the request leaves the stored one as it is rather
                    // than clearing it.
                    if (!string.IsNullOrEmpty(data.ACEVisitorID))
                        visitor.ACEVisitorID = data.ACEVisitorID;
                }

                visit.VisitorID = visitor.VisitorID;

                // LastName is the one visitor field written without any field-access check.
                visitor.LastName = data.Visit.LastName;

                await dbContext.SaveChangesAsync();

                //Update Visitor Info
                if (fieldAccess.HaveAccessToField("PersonalDataDocument"))
                {
                    // Document type and its free-text name share a single access setting.
                    visitor.DocumentTypeID = data.Visit.DocumentTypeID;
                    visitor.DocumentOtherName = data.Visit.DocumentOtherName;
                }
                if (fieldAccess.HaveAccessToField("PersonalDataDocumentNumber"))
                    visitor.DocumentNumber = data.Visit.DocumentNumber;

                if (fieldAccess.HaveAccessToField("PersonalDataNationality"))
                    visitor.Nationality = data.Visit.Nationality;

                if (fieldAccess.HaveAccessToField("PersonalDataDateOfExpiry"))
                    visitor.DocumentDateOfExpiry = data.Visit.DocumentDateOfExpiry;

                if (fieldAccess.HaveAccessToField("PersonalDataDateOfIssue"))
                    visitor.DocumentDateOfIssue = data.Visit.DocumentDateOfIssue;

                if (fieldAccess.HaveAccessToField("PersonalDataTitle"))
                    visitor.Title = data.Visit.Title;

                if (fieldAccess.HaveAccessToField("PersonalDataGender"))
                {
                    // Only a positive GenderID is stored, and null, zero or a negative value
                    // clears it. For example, 2 stores 2 and 0 stores null.
                    if (data.Visit.GenderID.GetValueOrDefault() > 0)
                        visitor.GenderID = data.Visit.GenderID;
                    else
                        visitor.GenderID = null;
                }
                if (fieldAccess.HaveAccessToField("PersonalDataFirstName"))
                    visitor.FirstName = data.Visit.FirstName;

                if (fieldAccess.HaveAccessToField("PersonalDataPatronymic"))
                    visitor.Patronymic = data.Visit.Patronymic;

                if (fieldAccess.HaveAccessToField("PersonalDataCompany"))
                    visitor.CompanyName = data.Visit.CompanyName;

                if (fieldAccess.HaveAccessToField("PersonalDataDateOfBirth"))
                    visitor.DateOfBirth = data.Visit.DateOfBirth;

                if (fieldAccess.HaveAccessToField("PersonalDataLicensePlateNumber"))
                    visitor.CarLicenceNumber = data.Visit.CarLicenceNumber;

                if (fieldAccess.HaveAccessToField("PersonalDataStreetAndNumber"))
                    visitor.StreetHouseNo = data.Visit.StreetHouseNo;

                if (fieldAccess.HaveAccessToField("PersonalDataZipCode"))
                    visitor.ZipCode = data.Visit.ZipCode;

                if (fieldAccess.HaveAccessToField("PersonalDataCity"))
                    visitor.City = data.Visit.City;

                if (fieldAccess.HaveAccessToField("PersonalDataCountry"))
                    visitor.Country = data.Visit.Country;

                if (fieldAccess.HaveAccessToField("PersonalDataPhoneNumber"))
                    visitor.PhoneMobile = data.Visit.PhoneMobile;

                if (fieldAccess.HaveAccessToField("PersonalDataEmail"))
                    visitor.Email = data.Visit.Email;

                // Either photo right, upload or capture, is enough to replace PhotoID.
                if (fieldAccess.HaveAccessToField("PersonalDataUploadPhoto") || fieldAccess.HaveAccessToField("PersonalDataCapturePhoto"))
                {
                    visitor.PhotoID = data.Visit.PhotoID;
                }

                //Update Visit Info
                if (data.Visit.IsSelfRegister)
                {
                    // Self-registration can only be switched on here; a request with
                    // IsSelfRegister false leaves the stored flag and WrongFillData unchanged.
                    visit.IsSelfRegister = true;
                    visit.WrongFillData = (int)data.Visit.WrongFillData;
                }
                if (fieldAccess.HaveAccessToField("VisitExpectedArrival"))
                    visit.ExpArrival = data.Visit.ExpArrival;

                if (fieldAccess.HaveAccessToField("VisitExpectedDeparture"))
                    visit.ExpDeparture = data.Visit.ExpDeparture;

                if (fieldAccess.HaveAccessToField("VisitNotedDeparture"))
                    visit.NotedDeparture = data.Visit.NotedDeparture;

                if (fieldAccess.HaveAccessToField("VisitNotedArrival"))
                    visit.NotedArrival = data.Visit.NotedArrival;

                // Actual arrival and departure are written only when the matching ArrivalUpdate or
                // DepartureUpdate flag is set, so a time that has not changed is not overwritten.
                if (fieldAccess.HaveAccessToField("CanAssignmentCard"))
                {
                    if (data.DepartureUpdate)
                        visit.Departure = data.Visit.Departure;

                    if (data.ArrivalUpdate)
                        visit.Arrival = data.Visit.Arrival;
                }

                // SkipSettingVisitCheckInWithoutCard lets the request run this block without the
                // access right. Arrival and departure may be assigned again here from the same
                // request values, following the same update flags.
                if (fieldAccess.HaveAccessToField("VisitCheckInWithoutCard") || data.Visit.SkipSettingVisitCheckInWithoutCard)
                {
                    // A null IsCheckInWithoutCard matches neither branch, so nothing in this block
                    // changes.
                    if (data.Visit.IsCheckInWithoutCard == true)
                    {
                        if (data.ArrivalUpdate)
                            visit.Arrival = data.Visit.Arrival;
                        if (data.DepartureUpdate)
                            visit.Departure = data.Visit.Departure;

                        if (visit.StatusApproveID != 2)
                            visit.IsCheckInWithoutCard = true;

                    }
                    if (data.Visit.IsCheckInWithoutCard == false)
                    {
                        if (data.ArrivalUpdate)
                            visit.Arrival = data.Visit.Arrival;
                        if (data.DepartureUpdate)
                            visit.Departure = data.Visit.Departure;
                        visit.IsCheckInWithoutCard = false;
                    }
                }

                // AuthFrom and AuthUntil are not gated by access and are only ever overwritten, so
                // this method cannot clear them back to null.
                if (data.AuthFrom != null)
                {
                    visit.AuthFrom = data.AuthFrom;
                }
                if (data.AuthUntil != null)
                {
                    visit.AuthUntil = data.AuthUntil;
                }
                if (fieldAccess.HaveAccessToField("VisitLocation"))
                    visit.Location = data.Visit.Location;

                if (fieldAccess.HaveAccessToField("VisitReason"))
                    visit.Reason = data.Visit.Reason;

                if (fieldAccess.HaveAccessToField("VisitExtendedDoorOpeningTimes"))
                    visit.ExtOpenTime = data.Visit.ExtendedDoorOpeningTimes;

                if (fieldAccess.HaveAccessToField("VisitorAdvAuthEnabled"))
                    visit.AdvancedAccessNeeded = data.Visit.AdvancedAccessNeeded;

                if (fieldAccess.HaveAccessToField("VisitBaggage"))
                    visit.Baggage = data.Visit.Baggage;

                if (fieldAccess.HaveAccessToField("VisitNotes"))
                    visit.Notes = data.Visit.VisitNotes;

                if (fieldAccess.HaveAccessToField("PersonalDataNotes"))
                    visitor.Notes = data.Visit.VisitorNotes;

                if (fieldAccess.HaveAccessToField("VisitVisitorHost"))
                    visit.VisitorHost = data.Visit.VisitorHost;

                // HideVisitorHostIndication is always copied, with no access check.
                visit.HideVisitorHostIndication = data.Visit.HideVisitorHostIndication;

                if (fieldAccess.HaveAccessToField("VisitSentEmailToHostAboutCheckIn"))
                    visit.SentEmailToHostAboutCheckIn = data.Visit.SentEmailToHostAboutCheckIn;

                //ND
                if (fieldAccess.HaveAccessToField("PersonalDataDocumentArea"))
                {
                    // The setting must be present and numeric in the current culture. A missing
                    // key or text that cannot be parsed throws, and the catch below turns that
                    // into a failure result.
                    int docExpPeriodDays = int.Parse(fieldAccess["DefaultDocumentExpPeriodDays"].Value, System.Globalization.CultureInfo.CurrentCulture);
                    // For example, 30 gives now plus 30 days, while 0 or a negative value falls
                    // back to now plus one year.
                    DateTimeOffset defaultExpDate = docExpPeriodDays > 0 ? DateTimeOffset.UtcNow.AddDays(docExpPeriodDays) : DateTimeOffset.UtcNow.AddYears(1);
                    // The default fills only a missing expiry on a signed document, and it is
                    // written back into the request object before being copied.
                    if (data.Visit.NdaSigned && data.Visit.NdaSignedExpirationDate == null)
                        data.Visit.NdaSignedExpirationDate = defaultExpDate;
                    if (data.Visit.TermsOfUseSigned && data.Visit.TermsOfUseSignedExpirationDate == null)
                        data.Visit.TermsOfUseSignedExpirationDate = defaultExpDate;

                    // An unsigned document keeps whatever expiry the request carried, which may be
                    // null.
                    visit.NdaSigned = data.Visit.NdaSigned;
                    visit.TermsOfUseSigned = data.Visit.TermsOfUseSigned;
                    visit.NdaSignedExpirationDate = data.Visit.NdaSignedExpirationDate;
                    visit.TermsOfUseSignedExpirationDate = data.Visit.TermsOfUseSignedExpirationDate;
                }

                if (fieldAccess.HaveAccessToField("VisitAccessProfile"))
                {
                    visit.VisitorClassID = data.Visit.VisitorClassID;
                    // The class name comes from the top level of the request, not from data.Visit.
                    visit.VisitorClassName = data.VisitorClassName;
                }

                // When the host could not be resolved, the host fields are left alone entirely.
                // Otherwise they are updated if the caller has the right or the request names a
                // host, and an empty host ID clears the cached name and email.
                if (!data.HostNotFound && (fieldAccess.HaveAccessToField("VisitHost") || !string.IsNullOrEmpty(data.Visit.ACEHostPersonID)))
                {
                    visit.ACEHostPersonID = data.Visit.ACEHostPersonID;
                    if (!string.IsNullOrEmpty(visit.ACEHostPersonID))
                    {
                        visit.HostLastName = data.HostLastName;
                        visit.HostFirstName = data.HostFirstName;
                        visit.HostEmail = data.HostEmail;
                    }
                    else
                    {
                        visit.HostLastName = null;
                        visit.HostFirstName = null;
                        visit.HostEmail = null;
                    }
                }
                // Unlike the host, the attendant is updated only with the access right; supplying
                // an attendant ID does not bypass it.
                if (!data.AttendantNotFound && fieldAccess.HaveAccessToField("VisitAttendant"))
                {
                    visit.ACEAttendantPersonID = data.Visit.ACEAttendantPersonID;
                    if (!string.IsNullOrEmpty(visit.ACEAttendantPersonID))
                    {
                        visit.AttendantFirstName = data.AttendantFirstName;
                        visit.AttendantLastName = data.AttendantLastName;
                    }
                    else
                    {
                        visit.AttendantFirstName = null;
                        visit.AttendantLastName = null;
                    }
                }

                //Update audit fields
                visit.UpdateDate = DateTimeOffset.UtcNow;

                //ND -> Files
                if (fieldAccess.HaveAccessToField("PersonalDataDocumentArea"))
                {
                    // Loads the file links that already exist for this visit and visitor. They are
                    // used both to avoid duplicate inserts and to work out which links the request
                    // dropped.
                    var updatedFiles = await dbContext.VisitorFiles.Where(v => v.VisitID == visit.VisitID && v.VisitorID == visitor.VisitorID).Select(f => new
                    {
                        f.FileID,
                        f.VisitID,
                        f.SignatureID
                    }).Distinct().ToListAsync();

                    var saveFiles = new List<Guid>();
                    if (data.Visit.TermsOfUsesIDs != null)
                    {
                        // Terms-of-use files are stored as type 1. A file that is already linked
                        // keeps its existing row, including its type, and only new IDs are
                        // inserted.
                        foreach (var fileID in data.Visit.TermsOfUsesIDs)
                        {
                            if (!updatedFiles.Any(f => f.FileID == fileID))
                            {
                                dbContext.VisitorFiles.Add(new VisitorFile
                                {
                                    FileID = fileID,
                                    VisitorID = visitor.VisitorID,
                                    VisitorFileID = Guid.NewGuid(),
                                    VisitID = visit.VisitID,
                                    VisitorFileTypeID = 1
                                });
                            }
                            saveFiles.Add(fileID);
                        }
                    }
                    if (data.Visit.NonDisclosureAgreementsIDs != null)
                    {
                        foreach (var fileID in data.Visit.NonDisclosureAgreementsIDs)
                        {
                            var updatedFile = updatedFiles.FirstOrDefault(fd => fd.FileID == fileID);

                            if (updatedFile == null)
                            {
                                // A new NDA row takes the request's first signature ID, or null if
                                // the request has none.
                                dbContext.VisitorFiles.Add(new VisitorFile
                                {
                                    FileID = fileID,
                                    VisitorID = visitor.VisitorID,
                                    VisitorFileID = Guid.NewGuid(),
                                    VisitID = visit.VisitID,
                                    SignatureID = data.Visit.SignatureIDs?.FirstOrDefault(),
                                    VisitorFileTypeID = 0
                                });
                            }

                            if (updatedFile != null && updatedFile.SignatureID != null)
                            {
                                saveFiles.Add(updatedFile.SignatureID.Value);

                                if (data.Visit.SignatureIDs == null || !data.Visit.SignatureIDs.Any())
                                    data.Visit.SignatureIDs = new List<Guid> { updatedFile.SignatureID.Value };
                            }

                            saveFiles.Add(fileID);
                        }
                    }
                    if (data.Visit.OtherDocumentsIDs != null)
                    {
                        foreach (var fileID in data.Visit.OtherDocumentsIDs)
                        {
                            if (!updatedFiles.Any(fd => fd.FileID == fileID))
                            {
                                // Other documents are stored as type 2.
                                dbContext.VisitorFiles.Add(new VisitorFile
                                {
                                    FileID = fileID,
                                    VisitorID = visitor.VisitorID,
                                    VisitorFileID = Guid.NewGuid(),
                                    VisitID = visit.VisitID,
                                    VisitorFileTypeID = 2
                                });
                            }
                            saveFiles.Add(fileID);
                        }
                    }
                    if (data.Visit.SignatureIDs != null)
                    {
                        foreach (var fileID in data.Visit.SignatureIDs)
                        {
                            if (!updatedFiles.Any(fd => fd.FileID == fileID))
                            {
                                // Signature files use type 0, the same type as NDA rows.
                                dbContext.VisitorFiles.Add(new VisitorFile
                                {
                                    FileID = fileID,
                                    VisitorID = visitor.VisitorID,
                                    VisitorFileID = Guid.NewGuid(),
                                    VisitID = visit.VisitID,
                                    VisitorFileTypeID = 0
                                });
                            }
                            saveFiles.Add(fileID);
                        }
                    }

                    var removeFiles = updatedFiles.Where(f => !saveFiles.Contains(f.FileID)).Select(f => f.FileID).Distinct();
                    if (removeFiles.Any())
                        dbContext.VisitorFiles.RemoveRange(dbContext.VisitorFiles.Where(v => v.VisitID == visit.VisitID && removeFiles.Contains(v.FileID)));
                }

                // Writes the copied fields, new file links and removals together.
                await dbContext.SaveChangesAsync();
                return ResultModel<Guid>.SuccessModelResult(visit.VisitID, ErrorCode.NoError);
            }
            catch (Exception ex)
            {
                // Any exception, including parse and database errors, becomes a GeneralException
                // result with the exception message, and IsNotFound is left unset.
                Logger.LogError(ex, ex.Message);
                return ResultModel<Guid>.FailureModelResult(ErrorCode.GeneralException, ex.Message);
            }
        }
    }
}
