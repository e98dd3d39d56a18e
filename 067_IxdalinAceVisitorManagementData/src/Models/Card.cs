/*
 * Card row reached through VMContext's Cards set; VisitCard and TempCard rows each hold a CardID
 * and a Card navigation, and the two collections here list them.
 */
namespace Ixdalin.Ace.VisitorManagement.Data.Models;

public class Card
{
    /// <summary>
    /// CardID is the primary key by EF naming convention.
    /// </summary>
    public Guid CardID { get; set; }
    public string Number { get; set; }
    public string CODEDATA { get; set; }
    public string CODEDATA2 { get; set; }
    public string CODEDATA3 { get; set; }
    public string CODEDATA4 { get; set; }
    public string ACECardID { get; set; }
    public int CardTypeID { get; set; }
    public string MobileInvite { get; set; }
    public string MobileEmail { get; set; }
    public ICollection<VisitCard> VisitCards { get; set; }
    public ICollection<TempCard> TempCards { get; set; }
}
