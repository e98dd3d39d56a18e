namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Represents card usage type model.
    /// Used to retrieve the card encoding codes
    /// </summary>
    public class CardUsageType
    {
        /// <summary>
        /// Value must be 1 (code must be unique) or 2 (card may be reassigned); see below.
        /// </summary>
        public string UsageTypeId { get; set; }

        /// <summary>
        /// Should have 1 and 2 values
        /// The value 1 means that card code should be unique and it is not possible to encode and assig this card
        /// to one of the persons
        /// The value 2 means that it is possible to reasign a card to an other person
        /// </summary>
        public int Value { get; set; }
    }
}
