/*
 * Plain data class for a card credential. It is tied to people only through PersonCard join rows,
 * so one card can be linked to several people.
 */
#nullable disable
using System;
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    public class Card
    {
        public Guid CardID { get; set; }

        public string Number { get; set; }

        public string CODEDATA { get; set; }

        public string CODEDATA2 { get; set; }

        public string CODEDATA3 { get; set; }

        public string CODEDATA4 { get; set; }

        public CardTypeE AceCardType { get; set; }

        public CardVariationsE AceCardVariation { get; set; }

        public int CodeLength { get; set; }

        public string ACECardID { get; set; }

        public int CardTypeID { get; set; }

        public string MobileInvite { get; set; }

        public string MobileEmail { get; set; }
   
        /// <summary>
        /// Holds the PersonCard join rows. Unlike Person.PersonCards it has no initializer, so it
        /// stays null until it is set or loaded.
        /// </summary>
        public ICollection<PersonCard> PersonCards { get; set; }
    }
}
