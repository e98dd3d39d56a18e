/*
 * Creates or updates a visitor record in the ACE system from a VisitEdit and returns a
 * VisitEditFromACE that reports what changed. A visitor with no ACE ID is added first, then
 * re-read; otherwise the existing record is fetched, and a deletion date turns that fetch into a
 * failure. On a good fetch, personal fields are copied over only where fieldAccess allows. When
 * isSaveVisit is set, visit fields are copied as well: arrival, departure, host, attendant and
 * check-in without card. Host and attendant IDs are then checked, the record is updated, and the
 * photo is synced. In preview mode none of this runs and a fixed result is returned.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits;
using Ixdalin.Ace.VisitorManagement.Common.Enums;
using Ixdalin.Ace.VisitorManagement.Common.Models;
using Ixdalin.Ace.VisitorManagement.Data;
using Ixdalin.Ace.VisitorManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using MimeKit;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models;
using System.Linq.Expressions;
using System.Text.Json;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services
{
    public partial class AceService : IAceService, IDisposable
    {
        /// <summary>
        /// wasAssignmentCards tells whether cards were already assigned before this save, and
        /// together with visit.Cards it decides arrival and departure. isSaveVisit gates every
        /// visit-specific field. acePersonID is used only for the log line and the company save.
        /// </summary>
        public Task<ResultModel<VisitEditFromACE>> SaveVisitAsync(VisitEdit visit, bool wasAssignmentCards,
            bool isSaveVisit, Dictionary<string, ConfigurationSystemByGroup> fieldAccess, string acePersonID)
        {
            // Because this method is not async and returns the task from ExecuteAsync, this catch
            // only sees exceptions thrown before that task is returned; a fault carried inside the
            // returned task reaches the caller instead.
            try
            {
                // Preview mode returns at once without opening ACE. The result carries a fixed
                // visitor ID and is marked as new, so callers take the same path they would after
                // a real add.
                if (IsActivePreviewMode())
                {
                    var visitResultEdit = new VisitEditFromACE(visit);
                    visitResultEdit.ACEVisitorID = "testVisitorID";
                    visitResultEdit.IsNewACEVisitorID = true;
                    return Task.FromResult(
                        ResultModel<VisitEditFromACE>.SuccessModelResult(visitResultEdit, Common.Enums.ErrorCode.NoError));
                }
                Logger.LogInformation(
                    $"[Custom][ACE SDK] Save visit. Last name: {visit.LastName}.  ACEVisitorID: {visit.ACEVisitorID}. ACEUserID: {acePersonID}");
                return AceApi.ExecuteAsync(IsActivePreviewMode(), (ae) =>
                {
                    // The result object is built from the incoming visit before any ACE call. The
                    // flags and names set on it below (ArrivalUpdate, DepartureUpdate, host and
                    // attendant names) report back what this save changed.
                    var visitResultEdit = new VisitEditFromACE(visit);
                    // The class list is loaded up front because it is used twice: to pick a
                    // default class for a new visitor and, after a successful update, to resolve
                    // the display name.
                    var visitorClassList = GetVisitorClasses(ae);
                    var visitors = ObjectBuilder.GetACEVisitors(ae);
                    API_RETURN_CODES_CS result;
                    // A missing ACE visitor ID means the visitor does not exist in ACE yet, so it
                    // is added before any field is written. A present ID means the stored record
                    // is loaded instead.
                    if (string.IsNullOrEmpty(visit.ACEVisitorID))
                    {
                        if (!string.IsNullOrEmpty(visit.VisitorClassID))
                        {
                            visitors.SetPersClassId(visit.VisitorClassID);
                        }
                        else
                        {
                            // OrderByDescending on a bool puts true first, so a non-customer class
                            // of type "V" is preferred. If none matches, the first class in list
                            // order is taken, and an empty list gives null. For example, with
                            // classes [customer "V", non-customer "V"], the second one is chosen.
                            var visitorClassId = visitorClassList.Model.OrderByDescending(v => !v.IsCustomerClass && v.PersClassType == "V").Select(v => v.PersClassID)
                                .FirstOrDefault();
                            visitors.SetPersClassId(visitorClassId);
                        }
                        visitors.LASTNAME = visit.LastName;

                        // If Add fails, result stays non-eOK and the code skips to the failure
                        // path at the end, which logs the returned code.
                        result = visitors.Add();
                        if (result == API_RETURN_CODES_CS.eOK)
                        {
                            // The new ID is written back onto the input visit, so the later steps
                            // and the host and class lookups see the created visitor. Get reloads
                            // the record under that ID, and its result decides whether the field
                            // writes run.
                            visit.ACEVisitorID = visitors.GetVisitorId();

                            result = visitors.Get(visit.ACEVisitorID);

                            visitResultEdit.ACEVisitorID = visit.ACEVisitorID;
                            visitResultEdit.IsNewACEVisitorID = true;
                        }
                    }
                    else
                    {
                        result = visitors.Get(visit.ACEVisitorID);
                        // A deletion date after 1900-01-01 marks the visitor as deleted. Its fetch
                        // result is replaced with eRecordDeleted so the failure path below reports
                        // "The visitor has been deleted".
                        if (visitors.GetDateDeleted() > new DateTime(1900, 01, 01))
                        {
                            result = API_RETURN_CODES_CS.eRecordDeleted;
                        }
                        visitResultEdit.ACEVisitorID = visit.ACEVisitorID;
                    }

                    // Everything from here to the success return runs only when the add-and-reload
                    // or the fetch succeeded, and the record was not found deleted.
                    if (result == API_RETURN_CODES_CS.eOK)
                    {
                        // The last name is written on every update, whatever the access settings
                        // are. The fields below are written only when fieldAccess grants their
                        // name; any other field keeps the value the record already holds.
                        visitors.LASTNAME = visit.LastName;
                        if (fieldAccess.HaveAccessToField("VisitExtendedDoorOpeningTimes"))
                        {
                            visitors.EXTOPENTIME = new ACEBoolT(visit.ExtendedDoorOpeningTimes);
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataNotes"))
                        {
                            visitors.ACTIVITY = visit.VisitorNotes;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataFirstName"))
                        {
                            visitors.FIRSTNAME = visit.FirstName;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataPatronymic"))
                        {
                            visitors.ADDITIONALLASTNAME = visit.Patronymic;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataZipCode"))
                        {
                            visitors.ZIPCODE = visit.ZipCode;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataStreetAndNumber"))
                        {
                            visitors.STREETHOUSENO = visit.StreetHouseNo;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataCity"))
                        {
                            visitors.CITY = visit.City;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataCountry"))
                        {
                            visitors.COUNTRY = visit.Country;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataEmail"))
                        {
                            visitors.EMAIL = visit.Email;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataPhoneNumber"))
                        {
                            visitors.PHONEPRIVATE = visit.PhoneMobile;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataDocument"))
                        {
                            // For the three known document types the free-text paper name is
                            // cleared in ACE and on the input. Any other type ID stores
                            // DocumentOtherName as the paper name, with null written as empty. A
                            // null type ID marks the visitor as not identified and leaves
                            // IDENTPAPER as it is.
                            if (visit.DocumentTypeID != null)
                            {
                                switch (visit.DocumentTypeID)
                                {
                                    case (int)DocumentTypeEnum.Passport:
                                        visitors.IDENTIFIEDBY = ACEVisitorIdentifyT.IdentifiedByPassport;
                                        visitors.IDENTPAPER = "";
                                        visit.DocumentOtherName = "";
                                        break;
                                    case (int)DocumentTypeEnum.DriverLicenceNumber:
                                        visitors.IDENTIFIEDBY = ACEVisitorIdentifyT.IdentifiedByDriverLicense;
                                        visitors.IDENTPAPER = "";
                                        visit.DocumentOtherName = "";
                                        break;
                                    case (int)DocumentTypeEnum.IdentityCard:
                                        visitors.IDENTIFIEDBY = ACEVisitorIdentifyT.IdentifiedByIdentityCard;
                                        visitors.IDENTPAPER = "";
                                        visit.DocumentOtherName = "";
                                        break;
                                    default:
                                        visitors.IDENTIFIEDBY = ACEVisitorIdentifyT.IdentifiedByOther;
                                        visitors.IDENTPAPER = visit.DocumentOtherName ?? "";
                                        break;
                                }
                            }
                            else
                            {
                                visitors.IDENTIFIEDBY = ACEVisitorIdentifyT.IdentifiedNone;
                            }
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataDocumentNumber"))
                        {
                            visitors.PASSPORTNO = visit.DocumentNumber;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataLicensePlateNumber"))
                        {
                            visitors.NUMBERPLATE = visit.CarLicenceNumber;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataDateOfExpiry"))
                        {
                            // ACEDateT takes day, month and year in that order, each cast to uint.
                            // A null expiry date writes a default ACEDateT in place of a date.
                            if (visit.DocumentDateOfExpiry != null)
                            {
                                visitors.IDVALIDUNTIL = new ACEDateT((uint)visit.DocumentDateOfExpiry.Value.Day,
                                    (uint)visit.DocumentDateOfExpiry.Value.Month,
                                    (uint)visit.DocumentDateOfExpiry.Value.Year);
                            }
                            else
                            {
                                visitors.IDVALIDUNTIL = new ACEDateT();
                            }
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataNationality"))
                        {
                            visitors.NATIONALITY = visit.Nationality;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataTitle"))
                        {
                            visitors.GRADE = visit.Title;
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataGender"))
                        {
                            if (visit.GenderID != null && visit.GenderID > 0)
                            {
                                // Gender ID 1 (GenderEnum.Male) maps to male and any other positive ID maps to
                                // female, as the visitor is read back. Null, 0 or negative clears the field.
                                visitors.SEX = visit.GenderID == (int)GenderEnum.Male ? ACESexT.eM : ACESexT.eF;
                            }
                            else
                            {
                                visitors.SEX = ACESexT.eUnknown;
                            }
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataDateOfBirth"))
                        {
                            // This follows the same pattern as the expiry date: the DateTime parts
                            // are passed as day, month, year, and a null value writes a default
                            // ACEDateT.
                            if (visit.DateOfBirth != null)
                            {
                                visitors.DATEOFBIRTH = new ACEDateT((uint)visit.DateOfBirth.Value.Day,
                                    (uint)visit.DateOfBirth.Value.Month,
                                    (uint)visit.DateOfBirth.Value.Year);
                            }
                            else
                            {
                                visitors.DATEOFBIRTH = new ACEDateT();
                            }
                        }

                        if (fieldAccess.HaveAccessToField("PersonalDataCompany"))
                        {
                            // An empty company name unlinks the company. Otherwise SaveCompany is
                            // given the name and the current COMPANYID, and the visitor is linked
                            // to the ID it returns. A failed company save leaves the visitor with
                            // no company.
                            if (string.IsNullOrEmpty(visit.CompanyName))
                            {
                                visitors.COMPANYID = "";
                            }
                            else
                            {
                                var resultCompany = SaveCompany(ae, visit.CompanyName, visitors.COMPANYID, acePersonID);

                                visitors.COMPANYID = resultCompany.ResultCode == Common.Enums.ResultCode.Success
                                    ? resultCompany.Model.CompanyID
                                    : "";
                            }
                        }

                        // Visit-specific fields (cards, arrival, departure, reason, location,
                        // expected times, host, attendant, check-in without card, card validity)
                        // are written only when a visit is being saved, not for a bare
                        // personal-data save.
                        if (isSaveVisit)
                        {
                            if (fieldAccess.HaveAccessToField("CanAssignmentCard"))
                            {
                                if (visit.Cards != null && visit.Cards.Any())
                                {
                                    // A stored arrival on or before 1900-01-01 means the visitor
                                    // has not arrived. With cards present, the arrival is set to
                                    // now when there is no stored arrival or the cards are newly
                                    // assigned, but only if the visit has no ID yet or no arrival
                                    // on the input.
                                    if (visitors.ARRIVALDATE <= new DateTime(1900, 01, 01) || !wasAssignmentCards)
                                    {
                                        if (visit.VisitID == null || visit.Arrival == null)
                                        {
                                            visitors.ARRIVALDATE = DateTime.Now;
                                            visit.Arrival = visitors.ARRIVALDATE;
                                            visitResultEdit.ArrivalUpdate = true;
                                        }
                                    }

                                    // This covers an input that already has an arrival while ACE
                                    // has none. The stored arrival becomes now, not the input's
                                    // value. For example, an existing visit with Arrival set and a
                                    // stored date of 1900-01-01 skips the block above and lands
                                    // here.
                                    if (visit.Arrival != null && visitors.ARRIVALDATE <= new DateTime(1900, 01, 01))
                                    {
                                        visitors.ARRIVALDATE = DateTime.Now;
                                    }
                                }

                                // Newly assigned cards mean the visitor is on site again, so any
                                // stored departure is cleared and the input's departure is reset.
                                if (visit.Cards != null && visit.Cards.Any() && !wasAssignmentCards)
                                {
                                    visitors.DEPARTDATE = new();
                                    visit.Departure = null;
                                    visitResultEdit.DepartureUpdate = true;
                                }

                                // Taking away all previously assigned cards checks the visitor out
                                // now. A null card list counts as having no cards.
                                if (wasAssignmentCards && (visit.Cards == null || !visit.Cards.Any()))
                                {
                                    visitors.DEPARTDATE = DateTime.Now;
                                    visit.Departure = visitors.DEPARTDATE;
                                    visitResultEdit.DepartureUpdate = true;
                                }

                                // Once cards are present, clearing IsCheckInWithoutCard makes the
                                // non-self-register check-in block below skip its branches, so
                                // cards take priority over card-free check-in.
                                if (visit.Cards != null && visit.Cards.Any())
                                {
                                    visit.IsCheckInWithoutCard = null;
                                }
                            }

                            if (fieldAccess.HaveAccessToField("VisitReason"))
                            {
                                visitors.REASON = visit.Reason;
                            }

                            if (fieldAccess.HaveAccessToField("VisitLocation"))
                            {
                                visitors.LOCATION = visit.Location;
                            }

                            if (fieldAccess.HaveAccessToField("VisitExpectedArrival"))
                            {
                                // A null expected arrival writes a default value to
                                // ARRIVALEXPECTED.
                                if (visit.ExpArrival != null)
                                {
                                    visitors.ARRIVALEXPECTED = visit.ExpArrival.Value.DateTime;
                                }
                                else
                                {
                                    visitors.ARRIVALEXPECTED = new();
                                }
                            }

                            if (fieldAccess.HaveAccessToField("VisitExpectedDeparture"))
                            {
                                if (visit.ExpDeparture != null)
                                {
                                    visitors.DEPARTEXPECTED = visit.ExpDeparture.Value.DateTime;
                                }
                                else
                                {
                                    visitors.DEPARTEXPECTED = new();
                                }
                            }

                            // A host ID given on the input is written even without VisitHost
                            // access. A null ID with access writes an empty string, which removes
                            // the host.
                            if (fieldAccess.HaveAccessToField("VisitHost") || !string.IsNullOrEmpty(visit.ACEHostPersonID))
                            {
                                visitors.VISITEDPID = visit.ACEHostPersonID ?? "";
                            }

                            // The attendant is written only with access. A null ID becomes an
                            // empty string, which removes the attendant.
                            if (fieldAccess.HaveAccessToField("VisitAttendant"))
                            {
                                visitors.ATTENDANTID = visit.ACEAttendantPersonID ?? "";
                            }

                            // Card-free check-in is never applied to denied visits. Self-registration
                            // always checks in now. Otherwise, true checks in (keeping any
                            // existing arrival) and clears departure, and false checks out now
                            // only when arrived and not yet departed.
                            if (fieldAccess.HaveAccessToField("VisitCheckInWithoutCard") || visit.SkipSettingVisitCheckInWithoutCard)
                            {
                                if (visit.StatusApproveID != (int)StatusApproveEnum.Deny)
                                {
                                    if (visit.IsSelfRegister)
                                    {
                                        visitors.ARRIVALDATE = DateTime.Now;
                                        visit.Arrival = visitors.ARRIVALDATE;
                                        visitResultEdit.ArrivalUpdate = true;
                                        visitResultEdit.Visit.IsCheckInWithoutCard = true;
                                    }
                                    else if (visit.IsCheckInWithoutCard != null)
                                    {
                                        // A true value checks the visitor in without a card. The
                                        // arrival is set only if the input has none, and the
                                        // stored departure is always reset. The departure update
                                        // flag is raised only when the input had a departure.
                                        if (visit.IsCheckInWithoutCard == true)
                                        {
                                            if (visit.Arrival == null)
                                            {
                                                visitors.ARRIVALDATE = DateTime.Now;
                                                visit.Arrival = visitors.ARRIVALDATE;
                                                visitResultEdit.ArrivalUpdate = true;
                                            }

                                            visitors.DEPARTDATE = new();
                                            if (visit.Departure != null)
                                            {
                                                visit.Departure = null;
                                                visitResultEdit.DepartureUpdate = true;
                                            }
                                        }
                                        else
                                        {
                                            // A false value checks out only a visitor who has
                                            // arrived and not yet left. Otherwise nothing changes,
                                            // so repeated saves do not move the departure time.
                                            if (visit.Arrival != null)
                                            {
                                                if (visit.Departure == null)
                                                {
                                                    visitors.DEPARTDATE = DateTime.Now;
                                                    visit.Departure = visitors.DEPARTDATE;
                                                    visitResultEdit.DepartureUpdate = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // fieldAccess must contain the "DefaultVisitDuration" key, because the
                            // Dictionary indexer throws KeyNotFoundException for a missing key.
                            // That exception would reach the caller as a failure.
                            ValidityTimeOfCards(visitors, visitResultEdit, fieldAccess["DefaultVisitDuration"]);
                        }

                        // The host ID is checked against ACE persons. A host that cannot be
                        // loaded, or that has an empty last name, is removed from the visitor
                        // before Update, and the returned visit's host ID is nulled. A valid host
                        // fills in the host name and email on the result.
                        if (!string.IsNullOrEmpty(visit.ACEHostPersonID))
                        {
                            var hostPersons = ObjectBuilder.GetACEPersons(ae);
                            var resultHostPersons = hostPersons.Get(visit.ACEHostPersonID);
                            if (resultHostPersons == API_RETURN_CODES_CS.eOK &&
                                !string.IsNullOrEmpty(hostPersons.LASTNAME))
                            {
                                visitResultEdit.HostFirstName = hostPersons.FIRSTNAME;
                                visitResultEdit.HostLastName = hostPersons.LASTNAME;
                                visitResultEdit.HostEmail = hostPersons.EMAIL;
                            }
                            else
                            {
                                visitors.VISITEDPID = "";
                                visitResultEdit.Visit.ACEHostPersonID = null;
                            }
                        }

                        // This is the same check as for the host. A valid attendant gives its
                        // names to the result, and an unresolvable one is removed before Update,
                        // with the returned attendant ID nulled.
                        if (!string.IsNullOrEmpty(visit.ACEAttendantPersonID))
                        {
                            var AttendantPersons = ObjectBuilder.GetACEPersons(ae);
                            var resultAttendantPersons = AttendantPersons.Get(visit.ACEAttendantPersonID);
                            if (resultAttendantPersons == API_RETURN_CODES_CS.eOK &&
                                !string.IsNullOrEmpty(AttendantPersons.LASTNAME))
                            {
                                visitResultEdit.AttendantFirstName = AttendantPersons.FIRSTNAME;
                                visitResultEdit.AttendantLastName = AttendantPersons.LASTNAME;
                            }
                            else
                            {
                                visitors.ATTENDANTID = "";
                                visitResultEdit.Visit.ACEAttendantPersonID = null;
                            }
                        }

                        // The class is changed only on a visit save with VisitAccessProfile access
                        // and a non-empty class ID. Only the result of the Update that follows is
                        // checked below.
                        if (isSaveVisit && fieldAccess.HaveAccessToField("VisitAccessProfile") && !string.IsNullOrEmpty(visit.VisitorClassID))
                            result = visitors.SetPersClassId(visit.VisitorClassID);
                        
                        result = visitors.Update();

                        // The photo is synced after Update, and its outcome never changes result.
                        // A failed upload is only logged. A null PhotoID deletes the stored photo,
                        // while a set PhotoID with empty or null photo data changes nothing.
                        if (fieldAccess.HaveAccessToField("PersonalDataUploadPhoto") || fieldAccess.HaveAccessToField("PersonalDataCapturePhoto"))
                        {
                            if (visit.PhotoID is not null)
                            {
                                if (visit.PhotoPath != null && visit.PhotoPath.Length > 0)
                                {
                                    // The photo data is passed with its length and the "JPG"
                                    // format name.
                                    var photoResult = visitors.SetPhoto(visit.PhotoPath, visit.PhotoPath.Length, "JPG");
                                    if (photoResult != API_RETURN_CODES_CS.eOK)
                                    {
                                        Logger?.LogError($"[ACE SDK] Photo has not been uploaded [{photoResult}]");
                                    }
                                }
                            }
                            else
                            {
                                visitors.DeletePhoto();
                            }
                        }

                        // An Update failure returns GeneralException with the logged text. Field
                        // changes already made on the input visit and the result object are not
                        // undone.
                        if (result != API_RETURN_CODES_CS.eOK)
                        {
                            var error =
                            $"[ACE SDK] Update data [ACEVisitors] got the result [{result}]";

                            Logger?.LogError(error);
                            return ResultModel<VisitEditFromACE>.FailureModelResult(Common.Enums.ErrorCode.GeneralException, error);
                        }
                        else
                        {
                            // The class name is looked up by the input's VisitorClassID. A new
                            // visitor that got the default class from the empty-ID branch has an
                            // empty class ID here, so the name comes back null.
                            visitResultEdit.VisitorClassName = visitorClassList.Model.Where(vv => vv.PersClassID == visit.VisitorClassID).Select(vv => vv.DisplayText).FirstOrDefault();
                        }
                        return ResultModel<VisitEditFromACE>.SuccessModelResult(visitResultEdit, Common.Enums.ErrorCode.NoError);
                    }

                    // This point is reached when the add, the reload or the fetch did not return
                    // eOK, including the deleted case set above. The text goes only to the log;
                    // the returned error code is VisitorHasBeenDeleted whatever the result code
                    // was.
                    var error1 =
                        $"[ACE SDK] Fetch data [ACEVisitors] got the result [{result}]";
                    
                    if (result == API_RETURN_CODES_CS.eRecordDeleted)
                    {
                        error1 = "The visitor has been deleted";
                    }

                    Logger?.LogError(error1);
                    return ResultModel<VisitEditFromACE>.FailureModelResult(Common.Enums.ErrorCode.VisitorHasBeenDeleted);
                });
            }
            catch (Exception ex)
            {
                // A synchronous exception is logged with its stack and turned into a completed
                // GeneralException result, so callers await a result in both cases.
                Logger.LogError(ex, ex.Message);
                return Task.FromResult(ResultModel<VisitEditFromACE>.FailureModelResult(Common.Enums.ErrorCode.GeneralException, ex.Message));
            }
        }
    }
}
