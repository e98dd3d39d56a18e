#nullable disable
using System;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    /// <summary>
    /// The join row between Person and Card, which also carries per-link state: active flag,
    /// creation date and badge.
    /// </summary>
    public class PersonCard
    {
        public Guid PersonCardID { get; set; }
        
        public Guid PersonID { get; set; }
        
        public Person Person { get; set; }

        public Guid CardID { get; set; }

        public Card Card { get; set; }
        
        /// <summary>
        /// Indicates whether the card is active or not
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Date of card creation. Helps to manage the order of cards (by order)
        /// </summary>
        public DateTimeOffset CreationDate { get; set; }

        /// <summary>
        /// The user defined badge layout
        /// </summary>
        public string Layout { get; set; }

        /// <summary>
        /// The user defined individual badge of the person, which may differe from the general badge set
        /// </summary>
        public Guid? BadgeID { get; set; }

        /// <summary>
        /// File object of the badge
        /// </summary>
        public File Badge { get; set; }
    }
}
