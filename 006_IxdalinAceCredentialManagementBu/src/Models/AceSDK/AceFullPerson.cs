/*
 * Carries a full person record for the access system: personal and contact data, an authorization
 * time window, gender, photo bytes, assigned authorization IDs and cards. All members are plain
 * auto-properties with no validation and no defaults, so the lists, the photo and the nullable
 * dates may be null.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    public class AceFullPerson
    {
        public string AcePersonId { get; set; }

        public bool IsDeleted { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string PersonClassId { get; set; }

        public string Patronymic { get; set; }

        public string PhoneMobile { get; set; }

        public string Email { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string CarLicenceNumber { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string Title { get; set; }

        public string ZipCode { get; set; }

        public string StreetHouseNo { get; set; }

        public string Notes { get; set; }

        public string Department { get; set; }

        public string Position { get; set; }

        /// <summary>
        /// AuthFrom and AuthUntil are both nullable, and nothing here checks that one comes before
        /// the other.
        /// </summary>
        public DateTime? AuthFrom { get; set; }

        public DateTime? AuthUntil { get; set; }

        public string PersNo { get; set; }

        public string CompanyId { get; set; }

        public PersonGender Gender { get; set; }

        public byte[] Photo { get; set; }

        /// <summary>
        /// Holds authorization IDs only, not AceAuthorization objects.
        /// </summary>
        public List<string> AuthorizationIds { get; set; }

        public List<AcePersonCard> Cards { get; set; }

        public string UpdateIdentifier { get; set; }
    }
}
