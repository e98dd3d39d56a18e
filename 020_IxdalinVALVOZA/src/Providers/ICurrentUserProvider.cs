namespace Ixdalin.VALVOZA.Providers;

using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Interface for user information.
/// </summary>
public interface ICurrentUserProvider
{
    /// <summary>
    /// Gets the ACE user identifier.
    /// </summary>
    string ACEUserID { get; }

    /// <summary>
    /// Gets the language.
    /// </summary>
    CultureInfo Language { get; }

    /// <summary>
    /// Gets the user languages.
    /// </summary>
    Dictionary<string, string> Languages { get; }

    /// <summary>
    /// Gets the Divisions identifiers.
    /// </summary>
    IReadOnlyList<string> Divisions { get; }
}
