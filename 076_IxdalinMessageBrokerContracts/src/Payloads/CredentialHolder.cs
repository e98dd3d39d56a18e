/*
 * Mutable person record that owns the credentials and photos issued to it; the parameterless
 * constructor pre-creates empty collections so a freshly built holder can be enumerated without
 * null checks, though every property stays settable and can be replaced with null.
 */
using System;
using System.Collections.Generic;
using Ixdalin.MessageBroker.Contracts.Enums;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    public class CredentialHolder
    {
        public CredentialHolder()
        {
            // Credentials and photos start as List instances but are exposed as IEnumerable, so
            // callers must cast or replace them to add items.
            Credentials = new List<Credential>();
            CredentialHolderPhotos = new List<CredentialHolderPhoto>();
            Properties = new Dictionary<string, string>();
        }

        [System.ComponentModel.DataAnnotations.Required]
        public string Id { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string BirthName { get; set; }

        public PersonGender Gender { get; set; }

        public DateTimeOffset? BirthDate { get; set; }

        public string PersonnelNumber { get; set; }

        public string Department { get; set; }

        public string JobTitle { get; set; }

        public string EMail { get; set; }

        public string PhonePrivate { get; set; }

        public string PhoneOffice { get; set; }

        public string PhoneMobile { get; set; }

        public string PhoneOther { get; set; }

        public string DivisionId { get; set; }

        public Company Company { get; set; }

        public PersonClass PersonClass { get; set; }

        public IEnumerable<Credential> Credentials { get; set; }

        public IEnumerable<CredentialHolderPhoto> CredentialHolderPhotos { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTimeOffset.MinValue, unlike the nullable
        /// ModificationDate.
        /// </summary>
        public DateTimeOffset CreationDate { get; set; }

        public DateTimeOffset? ModificationDate { get; set; }

        [Obsolete("Properties are available as real properties.")]
        public IDictionary<string, string> Properties { get; set; }
    }
}
