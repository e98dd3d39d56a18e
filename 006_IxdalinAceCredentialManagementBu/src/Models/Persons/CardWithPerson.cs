/*
 * Pairs one card's number, two code strings, type, variation and code length with a short record
 * of the person who holds it.
 */
using Ixdalin.Ace.CredentialManagement.Data.Models;
using System.Text.Json.Serialization;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class CardWithPerson
    {
        public string CardNumber { get; set; }
        public string CodeData { get; set; }
        public string CodeData2 { get; set; }
        /// <summary>
        /// Written to JSON as enum member names rather than numbers.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public CardTypeE CardType { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public CardVariationsE CardVariation { get; set; }
        public int CodeLength { get; set; }

        public PersonShort Person { get; set; }
    }
}
