namespace Ixdalin.VALVOZA.Models.Ace;

/// <summary>
/// This model is used to provide attributes of a user for ACE.
/// </summary>
public sealed record AceUserModel
{
    /// <summary>
    /// Initializes the user from its name identifier.
    /// </summary>
    /// <param name="nameIdentifier">Name</param>
    public AceUserModel(string nameIdentifier)
    {
        // One identifier fills the last name, user, person and logo names, so all four start equal
        // and the first name stays empty. An object initializer runs after this constructor and
        // can replace any of them.
        LastName = nameIdentifier;
        FirstName = "";
        UserID = nameIdentifier;
        PersonID = nameIdentifier;
        LogoName = nameIdentifier;
    }

    /// <summary>
    /// Gets or sets the user's first name.
    /// </summary>
    public string FirstName { get; init; } = String.Empty;

    /// <summary>
    /// Gets or sets the user's last name.
    /// </summary>
    public string LastName { get; init; } = String.Empty;

    /// <summary>
    /// Gets or sets the user's logo name.
    /// </summary>
    public string LogoName { get; init; } = String.Empty;

    /// <summary>
    /// Gets or sets the user's unique identifier.
    /// </summary>
    public string UserID { get; init; } = String.Empty;

    /// <summary>
    /// Gets or sets the person's unique identifier.
    /// </summary>
    public string PersonID { get; init; } = String.Empty;
}
