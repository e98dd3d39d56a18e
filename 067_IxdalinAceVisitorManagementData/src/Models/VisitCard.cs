namespace Ixdalin.Ace.VisitorManagement.Data.Models;

/// <summary>
/// Join row between a Visit and a Card. IsActive marks whether the link is current, so old links
/// can stay in the table.
/// </summary>
public class VisitCard
{
    /// <summary>
    /// Un idual identifier of this card
    /// </summary>
    public Guid VisitCardID { get; set; }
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
    /// Flag indicating whether this card is active
    /// </summary>
    public bool IsActive { get; set; }
    /// <summary>
    /// On SQLite this column is stored as a binary number through the converter in VMContext.
    /// </summary>
    public DateTimeOffset CreationDate { get; set; }
    public string Layout { get; set; }
    /// <summary>
    /// BadgeID is nullable, so a visit card may have no badge file; Badge is its File navigation.
    /// </summary>
    public Guid? BadgeID { get; set; }
    public File Badge { get; set; }
}
