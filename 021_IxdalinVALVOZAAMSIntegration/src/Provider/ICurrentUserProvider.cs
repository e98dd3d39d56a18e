using System.Globalization;
using System.Security.Claims;

namespace Ixdalin.VALVOZA.AMS.Integration.Provider;

/// <summary>
/// Provides access to the currently signed in User.
/// </summary>
public interface ICurrentUserProvider
{
    /// <summary>
    /// Gets the Language of the current user.
    /// </summary>
    CultureInfo Language { get; }

    /// <summary>
    /// Stores the UserID for the current user.
    /// </summary>
    string ACEUserID { get; }

    /// <summary>
    /// Gets the language dictionary on system.
    /// </summary>
    Dictionary<string, string> Languages { get; }
}
