namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;

/// <summary>
/// Interface for Ace Object Builder
/// </summary>
public interface IAceObjectBuilder
{
    /// <summary>
    /// Gets the access engine.
    /// </summary>
    /// <returns>Works on Ace.</returns>
    IAccessEngine GetAccessEngine();

    /// <summary>
    /// Gets the ace query.
    /// </summary>
    /// <param name="ae">Access Engine object.</param>
    /// <returns>ACE Query object</returns>
    IAceQuery GetACEQuery(IAccessEngine ae);

    /// <summary>
    /// Gets the ace companies.
    /// </summary>
    /// <param name="ae">Access Engine object.</param>
    /// <returns>ACE AceCompanies object</returns>
    IAceCompanies GetACECompanies(IAccessEngine ae);

    /// <summary>
    /// Gets the ace persons.
    /// </summary>
    /// <param name="ae">Access Engine object.</param>
    /// <returns>ACE Persons object</returns>
    IAcePersons GetACEPersons(IAccessEngine ae);

    /// <summary>
    /// Gets the ace cards.
    /// </summary>
    /// <param name="ae">Access Engine object.</param>
    /// <returns>ACE Card object</returns>
    IAceCards GetACECards(IAccessEngine ae);
}
