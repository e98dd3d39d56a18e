#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    /// <summary>
    /// Person state is kept in flags rather than by removing rows: IsDelete for deletion,
    /// IsBlacklist for blacklisting and WasAppliedRetentionPolicy for retention.
    /// </summary>
    public class Person
    {
        public Guid PersonID { get; set; }

        /// <summary>
        /// The string key in the ACE server, separate from the local Guid PersonID.
        /// </summary>
        public string ACEPersonID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get;   set; }

        public string PersClassID { get; set; }

        public string PersClassName { get; set; }

        public string Patronymic { get; set; }

        public string ACECompanyID { get; set; }

        public string CompanyName { get; set; }

        public string PhoneMobile { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Stored as SQL datetime, which has a smaller range and precision than datetime2.
        /// </summary>
        [Column(TypeName = "datetime")]
        public DateTime? DateOfBirth { get; set; }

        public string CarLicenceNumber { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public int? GenderID { get; set; }

        public string StreetHouseNo { get; set; }

        public string Title { get; set; }

        public string ZipCode { get; set; }

        public string Notes { get; set; }

        public string Department { get; set; }

        /// <summary>
        /// Limited to 12 characters.
        /// </summary>
        [MaxLength(12)]
        public string PersNo { get; set; }


        /// <summary>
        /// Optional link to a File row that holds the photo bytes.
        /// </summary>
        public Guid? PhotoID { get; set; }

        /// <summary>
        /// Gets or sets person photo.
        /// </summary>
        public File Photo { get; set; }

        /// <summary>
        /// Gets/sets position. 
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Gets/sets manager.
        /// </summary>
        public string Manager { get; set; }

        /// <summary>
        /// Gets/sets office assistant.
        /// </summary>
        public string OfficeAssistant { get; set; }

        /// <summary>
        /// Last access time.
        /// </summary>
        [Column(TypeName = "datetime")]
        public DateTime? LastAccess { get; set; }

        /// <summary>
        /// Gets/sets "In/Out state" of person.
        /// </summary>
        public int StatusInOutID { get; set; }
        
        /// <summary>
        /// Gets/Sets whether the person is marked as deleted.
        /// </summary>
        public bool IsDelete { get; set; }

        /// <summary>
        /// Gets/Sets the date the person has been marked as deleted
        /// </summary>
        public DateTimeOffset? DeletedDate { get; set; }

        /// <summary>
        /// Gets/Sets the date the person has been created
        /// </summary>
        public DateTimeOffset CreationDate { get; set; }

        /// <summary>
        /// Gets/Sets the date the person has been updated
        /// </summary>
        public DateTimeOffset UpdateDate { get; set; }

        /// <summary>
        /// The date the person has been last updated in Ace Server
        /// </summary>
        public string ACEUpdateDate { get; set; }

        /// <summary>
        /// Gets or sets cards.
        /// </summary>
        public ICollection<PersonCard> PersonCards { get; set; } = new List<PersonCard>();

        /// <summary>
        /// Gets or sets authorizations.
        /// </summary>
        public ICollection<PersonAuthorization> PersonAuthorizations { get; set; } = new List<PersonAuthorization>();

        /// <summary>
        /// Gets/Sets last assignment date
        /// </summary>
        public DateTimeOffset? AssignmentLastCardTime { get; set; }

        /// <summary>
        /// Gets/Sets last assignment person name
        /// </summary>
        public string AssignmentLastCardUserID { get; set; }

        /// <summary>
        /// Gets/Sets the UserID of the user who deleted the person
        /// </summary>
        public string DeletedUserID { get; set; }

        /// <summary>
        /// Gets/Sets whether the person has been placed on blacklist and can't login
        /// </summary>
        public bool IsBlacklist { get; set; }

        /// <summary>
        /// Gets/Sets the reason why this person was placed on blacklist
        /// </summary>
        public string BlacklistReason { get; set; }

        /// <summary> UserID of the User who placed this person on blacklist </summary>
        public string BlacklistedByUserID { get; set; }
        /// <summary> FullName of the User who placed this person on blacklist </summary>
        public string BlacklistedByUserFullName { get; set; }

        /// <summary> The reference of the ACE LockoutTrigger that is used for blacklisting. </summary>
        public string ACELockoutID { get; set; }

        /// <summary> DateTime of a blacklist action </summary>
        public DateTimeOffset? BlacklistDate { get; set; }

        /// <summary>
        /// Gets/Sets whether the retention policy has already been applied for this person
        /// </summary>
        public bool WasAppliedRetentionPolicy { get; set; }

        /// <summary>
        /// Gets/Sets the start date since the person is authorized to login
        /// </summary>
        public DateTime? AuthFrom { get; set; }
        
        /// <summary>
        /// Gets/Sets the end date until the person is authorized to login
        /// </summary>
        public DateTime? AuthUntil { get; set; }
    }
}
