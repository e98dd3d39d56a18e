/*
 * Export view of a full person that adds flat, renamed properties and joins cards and
 * authorizations into comma-separated strings.
 */
using System.Linq;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonExport : PersonFull
    {
        public PersonExport() : base() { }

        /// <summary>
        /// Cards numbered "1" and "2" give "1,2"; no cards give an empty string, and a null Cards
        /// throws from Select.
        /// </summary>
        public string CardNumbers
        {
            get
            {
                return string.Join(",", Cards.Select(c => c.CardNumber));
            }
        }

        /// <summary>
        /// This and the later single-field properties only rename inherited fields, so changing
        /// those fields changes the exported values.
        /// </summary>
        public string Company
        {
            get
            {
                return this.CompanyName;
            }
        }

        public string PatronymicName
        {
            get
            {
                return Patronymic;
            }
        }

        public int? Gender
        {
            get
            {
                return GenderID;
            }
        }

        public string StreetAndNumber
        {
            get
            {
                return StreetHouseNo;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return this.PhoneMobile;
            }
        }

        public string LicencePlateNumber
        {
            get
            {
                return CarLicenceNumber;
            }
        }

        /// <summary>
        /// Same joining as CardNumbers but over authorization names; Authorizations must not be
        /// null.
        /// </summary>
        public string AuthorizationNames
        {
            get
            {
                return string.Join(",", Authorizations.Select(c => c.Name));
            }
        }

        public string PersonClass
        {
            get
            {
                return PersClassName;
            }
        }
    }
}
