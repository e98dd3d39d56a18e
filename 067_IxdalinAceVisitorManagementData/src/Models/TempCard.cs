namespace Ixdalin.Ace.VisitorManagement.Data.Models;

/// <summary>
/// Join row between a Visit and a Card, like VisitCard but with no active flag, layout or badge.
/// </summary>
public class TempCard
{
    /// <summary>
    /// Un idual identifier of this card
    /// </summary>
    public Guid TempCardID { get; set; }

    /// <summary>
    /// Un idual identifier of the visit
    /// </summary>
    public Guid VisitID { get; set; }

    /// <summary>
    /// Visit navigation property
    /// </summary>
    public Visit Visit { get; set; }

    /// <summary>
    /// Un idual identifier of the card
    /// </summary>
    public Guid CardID { get; set; }

    /// <summary>
    /// Card navigation property
    /// </summary>
    public Card Card { get; set; }

    /// <summary>
    /// Creation date
    /// </summary>
    public DateTimeOffset CreationDate { get; set; }
}
