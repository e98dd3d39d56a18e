/*
 * Data holder pairing a card's number and two code values with a short visit record.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class CardWithVisit
    {
        public string CardNumber { get; set; }
        public string CodeData { get; set; }
        public string CodeData2 { get; set; }
        public VisitShort Visit { get; set; }
    }
}
