/*
 * Full view of one visit and its visitor. It extends the visit summary with identity-document,
 * address, attendant, agreement-signing and attached-file data. Arrival and departure times noted
 * as offsets are kept out of JSON and exposed as plain DateTime values. ToModel copies a subset of
 * these fields into a VisitEdit for editing, using the photo's FileID and FileValue and copying
 * the card sequences into new lists.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Files;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitFull : VisitShort
    {
        /// <summary>
        /// The base constructor has already set Cards and TempCards, and they are replaced here
        /// with fresh empty lists. The three Guid ID sequences are not initialised and stay null
        /// until assigned.
        /// </summary>
        public VisitFull()
        {
            NonDisclosureAgreements = new List<FileData>();
            TermsOfUses = new List<FileData>();
            OtherDocuments = new List<FileData>();
            Cards = new List<VisitCard>();
            TempCards = new List<VisitCard>();
        }

        public string VisitorClassName { get; set; }

        public string VisitorClassID { get; set; }

        public string AttendantFirstName { get; set; }

        public string AttendantLastName { get; set; }

        public string ACEAttendantPersonID { get; set; }

        /// <summary>
        /// System.Text.Json skips this; serialized output carries NotedArrival instead.
        /// </summary>
        [JsonIgnore]
        public DateTimeOffset? NotedArrivalOffset { get; set; }

        [JsonIgnore]
        public DateTimeOffset? NotedDepartureOffset { get; set; }

        /// <summary>
        /// DateTimeOffset.DateTime drops the offset without converting, so 10:00 at +02:00 becomes
        /// 10:00 with Unspecified kind, not UTC or local time.
        /// </summary>
        public DateTime? NotedArrival => NotedArrivalOffset?.DateTime;

        public DateTime? NotedDeparture => NotedDepartureOffset?.DateTime;

        public bool ExtendedDoorOpeningTimes { get; set; }

        public string Location { get; set; }

        public string Baggage { get; set; }

        public string VisitNotes { get; set; }

        public bool? IsCheckInWithoutCard { get; set; }

        public int? DocumentTypeID { get; set; }

        public string DocumentOtherName { get; set; }

        public string DocumentNumber { get; set; }

        public DateTime? DocumentDateOfIssue { get; set; }

        public DateTime? DocumentDateOfExpiry { get; set; }

        public string Nationality { get; set; }

        public string Title { get; set; }

        public int? GenderID { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string CarLicenceNumber { get; set; }

        public string StreetHouseNo { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }

        public string PhoneMobile { get; set; }

        public FileData Photo { get; set; }

        /// <summary>
        /// Null when no photo is attached; ToModel passes it on as the model's PhotoID.
        /// </summary>
        public Guid? PhotoID => Photo?.FileID;

        public IList<FileData> NonDisclosureAgreements { get; set; }

        public IEnumerable<Guid> NonDisclosureAgreementsIDs { get; set; }
        public IEnumerable<Guid> TermsOfUsesIDs { get; set; }

        public IList<FileData> TermsOfUses { get; set; }

        public IList<FileData> OtherDocuments { get; set; }

        public IEnumerable<Guid> OtherDocumentsIDs { get; set; }

        public string BlacklistedByUserFullName { get; set; }

        public DateTimeOffset? BlacklistDate { get; set; }

        public bool? IsExemptBlacklist { get; set; }

        public string VisitorNotes { get; set; }

        public bool NdaSigned { get; set; }

        public bool TermsOfUseSigned { get; set; }

        public DateTimeOffset? NdaSignedExpirationDate { get; set; }

        public DateTimeOffset? TermsOfUseSignedExpirationDate { get; set; }

        /// <summary>
        /// True only when the visitor is not marked deleted, has no active visit and has a
        /// non-empty VisitorUniqueID. For example, any set ActiveVisitID gives false whatever the
        /// other values are.
        /// </summary>
        public bool CanBeRemoved => !IsDelete && !ActiveVisitID.HasValue && !string.IsNullOrEmpty(VisitorUniqueID);

        public string VisitorHost { get; set; }

        public bool HideVisitorHostIndication { get; set; }
        
        public bool SentEmailToHostAboutCheckIn { get; set; }

        /// <summary>
        /// The file lists, their ID sequences, host names, blacklist date and status IDs are not
        /// copied. PhotoPath is null when there is no photo. Cards and TempCards must be non-null
        /// here, because the List constructor throws ArgumentNullException on null. The new lists
        /// share their VisitCard items with this object.
        /// </summary>
        public VisitEdit ToModel()
        {
            var model = new VisitEdit
            {
                ACEVisitorID = ACEVisitorID,
                VisitorUniqueID = VisitorUniqueID,
                Baggage = Baggage,
                CarLicenceNumber = CarLicenceNumber,
                City = City,
                CompanyName = CompanyName,
                Country = Country,
                DateOfBirth = DateOfBirth,
                DocumentDateOfExpiry = DocumentDateOfExpiry,
                DocumentNumber = DocumentNumber,
                DocumentDateOfIssue = DocumentDateOfIssue,
                DocumentTypeID = DocumentTypeID,
                DocumentOtherName = DocumentOtherName,
                Email = Email,
                ExpDeparture = ExpDeparture,
                FirstName = FirstName,
                GenderID = GenderID,
                LastName = LastName,
                NotedArrival = NotedArrival,
                NotedDeparture = NotedDeparture,
                Patronymic = Patronymic,
                Location = Location,
                Nationality = Nationality,
                PhoneMobile = PhoneMobile,
                PhotoID = PhotoID,
                PhotoPath = Photo?.FileValue,
                Reason = Reason,
                StreetHouseNo = StreetHouseNo,
                Title = Title,
                VisitNotes = VisitNotes,
                VisitorNotes = VisitorNotes,
                ZipCode = ZipCode,
                AdvancedAccessNeeded = AdvancedAccessNeeded,
                VisitorClassID = VisitorClassID,
                TermsOfUseSigned = TermsOfUseSigned,
                NdaSigned = NdaSigned,
                NdaSignedExpirationDate = NdaSignedExpirationDate,
                TermsOfUseSignedExpirationDate = TermsOfUseSignedExpirationDate,
                VisitID = VisitID,
                ACEAttendantPersonID = ACEAttendantPersonID,
                ACEHostPersonID = ACEHostPersonID,
                Arrival = Arrival,
                BlacklistReason = BlacklistReason,
                Cards = new List<VisitCard>(Cards),
                TempCards = new List<VisitCard>(TempCards),
                Departure = Departure,
                ExpArrival = ExpArrival,
                ExtendedDoorOpeningTimes = ExtendedDoorOpeningTimes,
                IsBlacklist = IsBlacklist,
                VisitorHost = VisitorHost,
                HideVisitorHostIndication = HideVisitorHostIndication
            };
            return model;
        }

    }
}
