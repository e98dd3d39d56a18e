/*
 * Editable form of a visit, together with its visitor's personal, document, host and consent data.
 * String fields carry a 512-character limit and LastName is required through data annotations,
 * which only take effect where validation runs. Properties marked JsonIgnore stay out of
 * serialized JSON and have to be set in code.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitEdit
    {
        /// <summary>
        /// Starts both card lists empty, so a new instance can have cards added without first
        /// assigning a list.
        /// </summary>
        public VisitEdit()
        {
            Cards = new List<VisitCard>();
            TempCards = new List<VisitCard>();
        }

        public Guid? VisitID { get; set; }
        [MaxLength(512)]
        public string? VisitorClassID { get; set; }
        /// <summary>
        /// DateTimeOffset keeps the offset with each time, while the document and birth dates below
        /// are plain DateTime.
        /// </summary>
        public DateTimeOffset? ExpDeparture { get; set; }
        public DateTimeOffset? ExpArrival { get; set; }
        public DateTimeOffset? Departure { get; set; }
        public DateTimeOffset? Arrival { get; set; }
        public DateTimeOffset? NotedArrival { get; set; }
        public DateTimeOffset? NotedDeparture { get; set; }
        [MaxLength(512)]
        public string? ACEAttendantPersonID { get; set; }
        [MaxLength(512)]
        public string? ACEHostPersonID { get; set; }
        [MaxLength(512)]
        public string? Location { get; set; }
        [MaxLength(512)]
        public string? Reason { get; set; }
        [MaxLength(512)]
        public string? Baggage { get; set; }
        [MaxLength(512)]
        public string? VisitorNotes { get; set; }
        [MaxLength(512)]
        public string? VisitNotes { get; set; }
        public bool ExtendedDoorOpeningTimes { get; set; }
        public bool AdvancedAccessNeeded { get; set; }
        public WrongFillDataEnum WrongFillData { get; set; }
        public bool IsSelfRegister { get; set; }
        /// <summary>
        /// Nullable, so an unset value is kept apart from an explicit true or false.
        /// </summary>
        public bool? IsCheckInWithoutCard { get; set; }
        [JsonIgnore]
        public bool SkipSettingVisitCheckInWithoutCard { get; set; }

        [MaxLength(512)]
        public string? ACEVisitorID { get; set; }
        [MaxLength(512)]
        public string? VisitorUniqueID { get; set; }

        /// <summary>
        /// Required sits on a nullable string: the compiler accepts null, while validation rejects
        /// a missing or empty value.
        /// </summary>
        [Required]
        [MaxLength(512)]
        public string? LastName { get; set; }

        [MaxLength(512)]
        public string? FirstName { get; set; }

        [MaxLength(512)]
        public string? Patronymic { get; set; }
        public int? DocumentTypeID { get; set; }
        [MaxLength(512)]
        public string? DocumentNumber { get; set; }
        public DateTime? DocumentDateOfIssue { get; set; }
        public DateTime? DocumentDateOfExpiry { get; set; }
        [MaxLength(512)]
        public string? DocumentOtherName { get; set; }
        [MaxLength(512)]
        public string? Nationality { get; set; }
        [MaxLength(512)]
        public string? Title { get; set; }
        public int? GenderID { get; set; }
        [MaxLength(512)]
        public string? CompanyName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        [MaxLength(512)]
        public string? CarLicenceNumber { get; set; }
        [MaxLength(512)]
        public string? StreetHouseNo { get; set; }
        [MaxLength(512)]
        public string? ZipCode { get; set; }
        [MaxLength(512)]
        public string? City { get; set; }
        [MaxLength(512)]
        public string? Country { get; set; }
        public Guid? PhotoID { get; set; }
        /// <summary>
        /// A byte array that System.Text.Json skips, so only PhotoID appears in JSON.
        /// </summary>
        [JsonIgnore]
        public byte[]? PhotoPath { get; set; }
        [MaxLength(512)]
        public string? PhoneMobile { get; set; }
        [MaxLength(512)]
        public string? Email { get; set; }
        public int? StatusApproveID { get; set; }
        /// <summary>
        /// Both lists hold VisitCard, whose equality matches on shared code values. Contains or
        /// Distinct on these lists therefore treats cards with a common code as one.
        /// </summary>
        public IList<VisitCard> Cards { get; set; }
        public IList<VisitCard> TempCards { get; set; }
        /// <summary>
        /// Each of these sequences is null on a new instance, since the constructor does not set
        /// it.
        /// </summary>
        public IEnumerable<Guid> NonDisclosureAgreementsIDs { get; set; }
        public IEnumerable<Guid> TermsOfUsesIDs { get; set; }
        public IEnumerable<Guid> OtherDocumentsIDs { get; set; }
        public IEnumerable<Guid> SignatureIDs { get; set; }

        /// <summary>
        /// The flag and its expiry date are separate properties, and nothing in this class ties
        /// NdaSigned to NdaSignedExpirationDate.
        /// </summary>
        public bool NdaSigned { get; set; }

        public bool TermsOfUseSigned { get; set; }

        public DateTimeOffset? NdaSignedExpirationDate { get; set; }

        public DateTimeOffset? TermsOfUseSignedExpirationDate { get; set; }
        [MaxLength(512)]
        public string? BlacklistReason { get; set; }
        public bool IsBlacklist { get; set; }
        public bool SentEmailInvitationToVisitor { get; set; }
        public bool SentEmailToHostAboutCheckIn { get; set; }
        [MaxLength(512)]
        public string? VisitorHost { get; set; }
        public bool HideVisitorHostIndication { get; set; }
    }
}
