/*
 * Editable person record whose string fields mostly carry MaxLength limits, checked wherever
 * data-annotation validation runs. It holds personal, contact, address, company, blacklist and
 * authorization-window data plus the person's cards and ACE authorizations, and PersonFull.ToModel
 * fills it from a loaded person.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonEdit
    {
        /// <summary>
        /// Both lists start empty so callers can add cards and authorizations without null checks.
        /// </summary>
        public PersonEdit()
        {
            this.Cards = new List<PersonCard>();
            this.Authorizations = new List<AceAuthorization>();
        }

        /// <summary>
        /// Nullable here, while PersonShort.PersonID is a non-nullable Guid, so ToModel always
        /// fills a value.
        /// </summary>
        public Guid? PersonID { get; set; }
        [MaxLength(512)]
        public string FirstName { get; set; }
        [MaxLength(512)]
        public string LastName { get; set; }
        /// <summary>
        /// ID fields such as PersClassID, ACECompanyID and ACEPersonID are capped at 16 characters,
        /// other text at 512.
        /// </summary>
        [MaxLength(16)]
        public string PersClassID { get; set; }
        [MaxLength(512)]
        public string PersClassName { get; set; }
        [MaxLength(512)]
        public string Patronymic { get; set; }
        [MaxLength(512)]
        public string Department { get; set; }
        [MaxLength(512)]
        public string Position { get; set; }
        [MaxLength(16)]
        public string ACECompanyID { get; set; }
        [MaxLength(512)]
        public string CompanyName { get; set; }
        public DateTime? LastAccess { get; set; }
        public IList<PersonCard> Cards { get; set; }
        [MaxLength(16)]
        public string ACEPersonID { get; set; }
        [MaxLength(512)]
        public string PhoneMobile { get; set; }
        [MaxLength(512)]
        public string Email { get; set; }
        public DateTime? DateOfBirth { get; set; }
        [MaxLength(512)]
        public string CarLicenceNumber { get; set; }
        [MaxLength(512)]
        public string City { get; set; }
        [MaxLength(512)]
        public string Country { get; set; }
        public int? GenderID { get; set; }
        [MaxLength(512)]
        public string StreetHouseNo { get; set; }
        [MaxLength(512)]
        public string Title { get; set; }
        [MaxLength(512)]
        public string ZipCode { get; set; }
        [MaxLength(512)]
        public string Notes { get; set; }
        public string PersNo { get; set; }
        public Guid? PhotoID { get; set; }
        /// <summary>
        /// Excluded from System.Text.Json serialization, so the photo bytes never appear in JSON
        /// written by that serializer.
        /// </summary>
        [JsonIgnore]
        public byte[] PhotoPath { get; set; }
        [MaxLength(512)]
        public string Manager { get; set; }
        [MaxLength(512)]
        public string OfficeAssistant { get; set; }
        public int StatusInOutID { get; set; }
        public DateTimeOffset CreationDate { get; set; }
        public DateTimeOffset UpdateDate { get; set; }
        [MaxLength(512)]
        public string BlacklistReason { get; set; }
        public bool IsBlacklist { get; set; }
        public DateTime? AuthFrom { get; set; }
        public DateTime? AuthUntil { get; set; }
        /// <summary>
        /// Concrete List here, while PersonFull exposes an IEnumerable that ToModel copies into a
        /// new list.
        /// </summary>
        public List<AceAuthorization> Authorizations { get; set; }
        }
}
