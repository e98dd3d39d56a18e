/*
 * Full person record extending the short form with contact, address, photo, status, blacklist and
 * authorization-window data. ToModel copies it into a PersonEdit, taking fresh lists of cards and
 * authorizations so the edit model's lists can change without touching this object's collections;
 * the card and authorization objects themselves are shared.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonFull : PersonShort
    {
        public PersonFull()
        {
            Cards = new List<PersonCard>();
            Authorizations = new List<AceAuthorization>();
        }

        public string PhoneMobile { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string CarLicenceNumber { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public int? GenderID { get; set; }
        public string StreetHouseNo { get; set; }
        public string Title { get; set; }
        public string ZipCode { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Derived from Photo, so it is null whenever Photo is null.
        /// </summary>
        public Guid? PhotoID => Photo?.FileID;
        public FileData Photo { get; set; }
        public string Manager { get; set; }
        public string OfficeAssistant { get; set; }
        public int StatusInOutID { get; set; }
        public DateTimeOffset CreationDate { get; set; }
        /// <summary>
        /// True only for an empty card collection; a null Cards compares as null and gives false.
        /// Count() enumerates the sequence, so a deferred query from PersonShort.AsPersonShort runs
        /// again here.
        /// </summary>
        public bool CanBeRemoved => this.Cards?.Count() == 0;
        public string BlacklistedByUserFullName { get; set; }
        public DateTimeOffset? BlacklistDate { get; set; }
        public DateTime? AuthFrom { get; set; }
        public DateTime? AuthUntil { get; set; }
        /// <summary>
        /// Declared as IEnumerable, so a deferred query may be assigned; ToModel materializes it
        /// with ToList.
        /// </summary>
        public IEnumerable<AceAuthorization> Authorizations { get; set; }
        public string ACEUpdateDate { get; set; }

        /// <summary>
        /// Cards and Authorizations must be non-null, as ToList throws on a null source.
        /// ACELockoutID, BlacklistedByUserFullName, BlacklistDate, ACEUpdateDate, the Photo object
        /// and the JSON-ignored flags are not carried over.
        /// </summary>
        public PersonEdit ToModel()
        {
            return new PersonEdit
            {
                PersonID = this.PersonID,
                FirstName = this.FirstName,
                LastName = this.LastName,
                PersClassID = this.PersClassID,
                Patronymic = this.Patronymic,
                Department = this.Department,
                Position = this.Position,
                CompanyName = this.CompanyName,
                LastAccess = this.LastAccess,
                Cards = this.Cards.ToList(),
                ACEPersonID = this.ACEPersonID,
                PhoneMobile = this.PhoneMobile,
                Email = this.Email,
                DateOfBirth = this.DateOfBirth,
                CarLicenceNumber = this.CarLicenceNumber,
                City = this.City,
                Country = this.Country,
                GenderID = this.GenderID,
                StreetHouseNo = this.StreetHouseNo,
                Title = this.Title,
                ZipCode = this.ZipCode,
                Notes = this.Notes,
                PersNo = this.PersNo,
                PhotoID = this.PhotoID,
                Manager = this.Manager,
                OfficeAssistant = this.OfficeAssistant,
                StatusInOutID = this.StatusInOutID,
                CreationDate = this.CreationDate,
                UpdateDate = this.UpdateDate,
                IsBlacklist = this.IsBlacklist,
                BlacklistReason = this.BlacklistReason,
                ACECompanyID = this.ACECompanyID,
                PersClassName = this.PersClassName,
                AuthFrom = this.AuthFrom,
                AuthUntil = this.AuthUntil,
                Authorizations = Authorizations.ToList()
            };
        }
    }
}
