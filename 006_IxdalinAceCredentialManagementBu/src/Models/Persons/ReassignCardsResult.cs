/*
 * Reports which cards were assigned and which were deassigned in one reassignment.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class ReassignCardsResult
    {
        public List<PersonCard> AssignedCards { get; }
        public List<PersonCard> DeassignedCards { get; }

        public ReassignCardsResult(List<PersonCard> assignedCards, List<PersonCard> deassignedCards)
        {
            AssignedCards = assignedCards;
            DeassignedCards = deassignedCards;
        }

        /// <summary>
        /// A null list counts as empty, since null &gt; 0 is false; one deassigned card alone makes
        /// this true.
        /// </summary>
        public bool NeedProcessing => AssignedCards?.Count > 0 || DeassignedCards?.Count > 0;
    }
}
