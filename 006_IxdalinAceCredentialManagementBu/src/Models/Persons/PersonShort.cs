/*
 * Compact person record for lists, with identity, company, blacklist and read-only state plus the
 * person's cards. AsPersonShort maps a Person entity onto it and turns the entity's active card
 * links into PersonCard objects. IsReadonly combines two flags that Newtonsoft.Json leaves out of
 * its output.
 */
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonShort
    {
        /// <summary>
        /// Cards starts as an empty list, which AsPersonShort keeps when the entity has no
        /// PersonCards.
        /// </summary>
        public PersonShort()
        {
            Cards = new List<PersonCard>();
        }

        public Guid PersonID { get; set; }
        public string ACEPersonID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PersClassID { get; set; }
        public string PersClassName { get; set; }
        public string Patronymic { get; set; }
        public string Email { get; set; }
        public string Department { get; set; }
        public string Position { get; set; }
        public string ACECompanyID { get; set; }
        public string CompanyName { get; set; }
        public DateTime? LastAccess { get; set; }
        public string PersNo { get; set; }
        public DateTimeOffset UpdateDate { get; set; }
        public bool IsBlacklist { get; set; }
        public string BlacklistReason { get; set; }
        public string ACELockoutID { get; set; }
        [JsonIgnore]
        public bool WasAppliedRetentionPolicy { get; set; }
        /// <summary>
        /// Represents IsDelete flag from person. It is required for optimization, and calculating IsReadonly flag in person, without request to database.
        /// </summary>
        [JsonIgnore]
        public bool IsDelete { get; set; }
        /// <summary>
        /// True when either the retention-policy flag or the delete flag is set.
        /// </summary>
        public bool IsReadonly => WasAppliedRetentionPolicy || IsDelete;

        public IEnumerable<PersonCard> Cards { get; set; }

        /// <summary>
        /// person must not be null; ACECompanyID is not copied and stays null.
        /// </summary>
        public static PersonShort AsPersonShort(Person person)
        {
            var personShort = new PersonShort
            {
                PersonID = person.PersonID,
                ACEPersonID = person.ACEPersonID,
                FirstName = person.FirstName,
                LastName = person.LastName,
                PersClassID = person.PersClassID,
                PersClassName = person.PersClassName,
                Patronymic = person.Patronymic,
                Email = person.Email,
                Department = person.Department,
                Position = person.Position,
                CompanyName = person.CompanyName,
                LastAccess = person.LastAccess,
                PersNo = person.PersNo,
                ACELockoutID = person.ACELockoutID,
                IsBlacklist = person.IsBlacklist,
                BlacklistReason = person.BlacklistReason,
                UpdateDate = person.UpdateDate
            };

            if (person.PersonCards != null)
            {
                // The card list is a deferred LINQ query: it runs each time Cards is enumerated,
                // builds new PersonCard objects each time, and reflects PersonCards as they are at
                // that moment. Every active link needs a non-null Card, or enumeration throws.
                personShort.Cards = person
                        .PersonCards
                        .Where(c => c.IsActive)
                        .Select(c => new PersonCard(c.Card.Number, c.Card.CODEDATA, c.Card.CODEDATA2, (Enums.CardTypeEnum)c.Card.CardTypeID, c.Card.AceCardType, c.Card.AceCardVariation, c.Card.CodeLength));
            }
                

            return personShort;
        }
    }
}
